/*
 * Holds one decoded list record. Parse reads a class code, an array of nested records and a
 * total-count value from positions 0 to 2 of the unpacked array. Both int values are kept
 * XOR-masked with XOR_BIT32 in their backing fields and unmasked by the getters.
 */
using System;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0007 ギフト一覧
	/// </summary>
	public class RocPresentList : IMsgPack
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
		/// ギフト一式
		/// </summary>
		public RocPresent[] PresentList { get; protected set; }

		/// <summary>
		/// ギフト一式上限
		/// </summary>
		private int _PresentTotalCount;

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			PresentList = MsgPackHelper.ParseArrayList<RocPresent>(obj[1] as object[]);
			// obj must have at least three elements, or this index throws IndexOutOfRangeException
			// after the first two properties are already overwritten.
			PresentTotalCount = Convert.ToInt32(obj[2]);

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
		/// ギフト一式上限
		/// </summary>
		public Int32 PresentTotalCount
		{
			set { _PresentTotalCount = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_PresentTotalCount ^ XOR_BIT32); }
		}

		#endregion

	}

}
