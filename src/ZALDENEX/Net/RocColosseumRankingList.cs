using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場ランキングリスト情報</summary>
	public class RocColosseumRankingList : IMsgPack
	{
		/// <summary>8bit XOR value</summary>
		protected const byte XOR_BIT8 = 0x7D;
		/// <summary>16bit XOR value</summary>
		protected const ushort XOR_BIT16 = 0x7D7D;
		/// <summary>32bit XOR value</summary>
		protected const uint XOR_BIT32 = 0x7D7D7D7D;
		/// <summary>64bit XOR value</summary>
		protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

		/// <summary>クラスコード</summary>
		// Class code.
		private Int32 _ClassCode;
		/// <summary>リーグインデックス</summary>
		// League index.
		private Int32 _LeagueIndex;
		/// <summary>ページインデックス</summary>
		// Page index.
		private Int32 _PageIndex;
		/// <summary>ページ数</summary>
		// Number of pages.
		private Int32 _PageMax;
		/// <summary>プレイヤーランキング</summary>
		// Player ranking.
		private Int32 _PlayerRank;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>リーグインデックス</summary>
		// League index.
		public Int32 LeagueIndex			{ get { return( this._LeagueIndex ^ (Int32)0x7D7D7D7D ); } set { this._LeagueIndex = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ページインデックス</summary>
		// Page index.
		public Int32 PageIndex				{ get { return( this._PageIndex ^ (Int32)0x7D7D7D7D ); } set { this._PageIndex = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ページ数</summary>
		// Number of pages.
		public Int32 PageMax				{ get { return( this._PageMax ^ (Int32)0x7D7D7D7D ); } set { this._PageMax = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>プレイヤーランキング</summary>
		// Player ranking.
		public Int32 PlayerRank				{ get { return( this._PlayerRank ^ (Int32)0x7D7D7D7D ); } set { this._PlayerRank = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>ランキング</summary>
		// Ranking.
		public RocColosseumRanking[] RankingList	{ get; protected set; }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// PageIndex, PageMax and PlayerRank are taken as sent; nothing here checks that
			// PageIndex is below PageMax or how many entries RankingList holds.
			this.ClassCode				  = Convert.ToInt32( obj[0] );
			this.LeagueIndex			  = Convert.ToInt32( obj[1] );
			this.PageIndex				  = Convert.ToInt32( obj[2] );
			this.PageMax				  = Convert.ToInt32( obj[3] );
			this.PlayerRank				  = Convert.ToInt32( obj[4] );
			// The ranking entries come last, at index 5, so all header values are already set if
			// parsing an entry fails. An element that is not an object array reaches
			// ParseArrayList as null.
			this.RankingList			  = MsgPackHelper.ParseArrayList<RocColosseumRanking>( obj[5] as object[] );
		}
	}
}
