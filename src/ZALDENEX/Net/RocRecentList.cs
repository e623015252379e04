using System;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0022 近況リスト
	/// </summary>
	public class RocRecentList : IMsgPack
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
		/// 国内近況一覧
		/// </summary>
		public RocRecent[] RecentList { get; protected set; }

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Two slots: class code, then the recent entries, each parsed as a RocRecent.
			ClassCode = Convert.ToInt32(obj[0]);
			RecentList = MsgPackHelper.ParseArrayList<RocRecent>(obj[1] as object[]);

		}

		#region override property accessor

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		public Int32 ClassCode
		{
			// XOR round trip with XOR_BIT32. Example: 0 is stored as the key itself.
			set { _ClassCode = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClassCode ^ XOR_BIT32); }
		}

		#endregion

	}

}
