using System;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0035 [RocQuest]クエスト情報リスト
	/// </summary>
	public class RocQuestList : IMsgPack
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
		/// クエスト情報リスト
		/// </summary>
		public RocQuest[] QuestList { get; protected set; }
		
		/// <summary>
		/// 破棄したクエスト情報リスト
		/// 期間切れなどで破棄したクエスト
		/// </summary>
		public RocQuest[] DisposedList { get; protected set; }

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Three slots. Live and disposed quests both parse as RocQuest, so disposed entries
			// carry the same fields as live ones.
			ClassCode = Convert.ToInt32(obj[0]);
			QuestList = MsgPackHelper.ParseArrayList<RocQuest>(obj[1] as object[]);
			DisposedList = MsgPackHelper.ParseArrayList<RocQuest>(obj[2] as object[]);

		}

		#region override property accessor

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		public Int32 ClassCode
		{
			// XOR round trip with XOR_BIT32, the same key every class here uses for Int32 fields.
			set { _ClassCode = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClassCode ^ XOR_BIT32); }
		}

		#endregion

	}

}
