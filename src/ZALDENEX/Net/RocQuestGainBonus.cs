/*
 * Holds one decoded bonus-result record. Parse reads ten positional values from an unpacked
 * MessagePack array: three lists of nested records, six ints and one int array. The setters store
 * the ints XOR-masked with XOR_BIT32, and the getters unmask them. The DisposeList array is masked
 * element by element, while the nested lists are stored as the helper returns them.
 */
using System;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0036 クエストクリア報酬・ランキング賞
	/// 配布したボーナス報酬に関して
	/// </summary>
	public class RocQuestGainBonus : IMsgPack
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
		/// 配布したボーナス報酬
		/// </summary>
		public RocPresentInfo[] BonusList { get; protected set; }

		/// <summary>
		/// 配布した抽選報酬
		/// </summary>
		public RocPresentInfo[] LotBonusList { get; protected set; }

		/// <summary>
		/// 配布した抽選報酬のインデックス
		/// </summary>
		private int _LotBonusIndex;

		/// <summary>
		/// クエストリスト
		/// </summary>
		public RocQuest[] Quest { get; protected set; }

		/// <summary>
		/// 変更前の経験値
		/// </summary>
		private int _OldExp;
		/// <summary>
		/// 変更後の経験値
		/// </summary>
		private int _NowExp;
		/// <summary>
		/// 変更前の母艦レベル
		/// </summary>
		private int _OldLevel;
		/// <summary>
		/// 変更後の母艦レベル
		/// </summary>
		private int _NowLevel;

		/// <summary>
		/// 破棄した中間生成物ギフトのインデックス一覧
		/// </summary>
		private int[] _DisposeList;

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			BonusList = MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[1] as object[]);
			LotBonusList = MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[2] as object[]);
			LotBonusIndex = Convert.ToInt32(obj[3]);
			Quest = MsgPackHelper.ParseArrayList<RocQuest>(obj[4] as object[]);
			// The before and after values are stored independently. Nothing here checks that
			// NowExp or NowLevel is not below the old value.
			OldExp = Convert.ToInt32(obj[5]);
			NowExp = Convert.ToInt32(obj[6]);
			OldLevel = Convert.ToInt32(obj[7]);
			NowLevel = Convert.ToInt32(obj[8]);
			// The helper's array is handed to the DisposeList setter, which masks it in place, so
			// that array ends up holding masked values.
			DisposeList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[9] as object[]);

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
		/// 配布した抽選報酬のインデックス
		/// </summary>
		public Int32 LotBonusIndex
		{
			set { _LotBonusIndex = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_LotBonusIndex ^ XOR_BIT32); }
		}


		/// <summary>
		/// 変更前の経験値
		/// </summary>
		public Int32 OldExp
		{
			set { _OldExp = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_OldExp ^ XOR_BIT32); }
		}
		/// <summary>
		/// 変更後の経験値
		/// </summary>
		public Int32 NowExp
		{
			set { _NowExp = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_NowExp ^ XOR_BIT32); }
		}
		/// <summary>
		/// 変更前の母艦レベル
		/// </summary>
		public Int32 OldLevel
		{
			set { _OldLevel = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_OldLevel ^ XOR_BIT32); }
		}
		/// <summary>
		/// 変更後の母艦レベル
		/// </summary>
		public Int32 NowLevel
		{
			set { _NowLevel = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_NowLevel ^ XOR_BIT32); }
		}

		/// <summary>
		/// 破棄した中間生成物ギフトのインデックス一覧
		/// </summary>
		public Int32[] DisposeList
		{
			set
			{

				// The field takes the caller's array itself, not a copy. A null value throws
				// NullReferenceException at value.Length, and an empty array is stored as is.
				_DisposeList = value;
				for (int index = 0; index < value.Length; index++)
				{
					// value and _DisposeList are the same array, so each element is masked exactly
					// once.
					_DisposeList[index] = (int)((UInt32)value[index] ^ XOR_BIT32);
				}
			}
			get
			{
				// Returns a new unmasked copy on every read, so edits to the result do not reach
				// the stored array. Reading before any set throws, because the field is still
				// null.
				Int32[] retVal = new Int32[_DisposeList.Length];
				for (int index = 0; index < _DisposeList.Length; index++)
				{
					retVal[index] = (int)((UInt32)_DisposeList[index] ^ XOR_BIT32);
				}
				return retVal;
			}
		}

		#endregion

	}

}
