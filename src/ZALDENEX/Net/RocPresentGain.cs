/*
 * Holds one decoded result record. Parse reads a class code, an int index list and five lists of
 * nested records from positions 0 to 6 of an unpacked MessagePack array. The setters store the int
 * values XOR-masked with XOR_BIT32. The getters apply the same mask again, which restores each
 * value because x ^ m ^ m equals x.
 */
using System;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0017 ギフト配布結果
	/// </summary>
	public class RocPresentGain : IMsgPack
	{

		protected const byte XOR_BIT8 = 125;
		protected const UInt16 XOR_BIT16 = 32125;
		protected const UInt32 XOR_BIT32 = 2105376125;
		protected const UInt64 XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		private int _ClassCode;

		/// <summary>
		/// ガチャのインデックス一覧
		/// </summary>
		private int[] _GainIndexList;

		/// <summary>
		/// 配布したカードの一覧
		/// </summary>
		public RocCard[] CardList { get; protected set; }

		/// <summary>
		/// 配布したアイテムの一覧
		/// </summary>
		public RocValueInfo[] ItemList { get; protected set; }

		/// <summary>
		/// 配布した装備の一覧
		/// </summary>
		public RocEquip[] EquipList { get; protected set; }

		/// <summary>
		/// 配布したサポートアイコンの一覧
		/// </summary>
		public RocValueInfo[] ValueList { get; protected set; }

		/// <summary>
		/// 配布したHPの一覧
		/// </summary>
		public RocPlayerHp[] HpList { get; protected set; }

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Assigns through the setter rather than _ClassCode, so the value is stored masked.
			ClassCode = Convert.ToInt32(obj[0]);			
			GainIndexList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[1] as object[]);
			CardList = MsgPackHelper.ParseArrayList<RocCard>(obj[2] as object[]);
			ItemList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[3] as object[]);
			EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[4] as object[]);
			ValueList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[5] as object[]);
			HpList = MsgPackHelper.ParseArrayList<RocPlayerHp>(obj[6] as object[]);

		}

		#region override property accessor

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		public Int32 ClassCode
		{
			set { _ClassCode = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClassCode ^ XOR_BIT32); }
		}

		/// <summary>
		/// ガチャのインデックス一覧
		/// </summary>
		public Int32[] GainIndexList
		{
			set
			{
				
				// The field keeps the passed array itself and masks it in place, so the caller's
				// array afterwards holds masked values. A null value throws NullReferenceException
				// at value.Length.
				_GainIndexList = value;
				for (int index = 0; index < value.Length; index++)
				{
					_GainIndexList[index] = (int)((UInt32)_GainIndexList[index] ^ XOR_BIT32);
				}
			}
			get
			{
				// Builds a fresh unmasked copy, so edits to the returned array never reach the
				// stored one.
				Int32[] retVal = new Int32[_GainIndexList.Length];
				for (int index = 0; index < _GainIndexList.Length; index++)
				{
					retVal[index] = (int)((UInt32)_GainIndexList[index] ^ XOR_BIT32);
				}
				return retVal;
			}
		}

		#endregion

	}

}
