using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場リーグ情報</summary>
	public class RocColosseumLeague : IMsgPack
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
		/// <summary>闘技場テンプレートID</summary>
		// Colosseum template ID.
		private Int32 _ColosseumTemplateId;
		/// <summary>リーグインデックス</summary>
		// League index.
		private Int32 _LeagueIndex;
		/// <summary>状態</summary>
		// State.
		private Int32 _State;
		/// <summary>現在ポイント</summary>
		// Now Point.
		private Int32 _Point;
		/// <summary>最終順位</summary>
		// Final rank.
		private Int32 _Rank;
		/// <summary>中間順位</summary>
		// The middle order.
		private Int32 _InterimRank;
		/// <summary>勝利数</summary>
		// Win count.
		private Int32 _Win;
		/// <summary>敗北数</summary>
		// Lose count.
		private Int32 _Lose;
		/// <summary>連勝数</summary>
		// Win streak.
		private Int32 _Chain;
		/// <summary>ノルマ達成数</summary>
		// Number of quota achievements.
		private Int32 _Least;
		/// <summary>勝利数(期間限定ポイントアップイベント)</summary>
		// Number of wins (limited-time point-up event).
		private Int32 _EventWin;
		/// <summary>敗北数(期間限定ポイントアップイベント)</summary>
		// Defeats (limited-time point-up event).
		private Int32 _EventLose;
		/// <summary>連勝数(期間限定ポイントアップイベント)</summary>
		// Win streak (limited-time point-up event).
		private Int32 _EventChain;
		/// <summary>連勝ノルマ達成数</summary>
		// Least win streak.
		private UInt64 _LeastChain;
		/// <summary>人数</summary>
		// Number of people.
		private Int32 _PlayerCount;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>闘技場テンプレートID</summary>
		// Colosseum template ID.
		public Int32 ColosseumTemplateId	{ get { return( this._ColosseumTemplateId ^ (Int32)0x7D7D7D7D ); } set { this._ColosseumTemplateId = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>リーグインデックス</summary>
		// League index.
		public Int32 LeagueIndex			{ get { return( this._LeagueIndex ^ (Int32)0x7D7D7D7D ); } set { this._LeagueIndex = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>状態</summary>
		// State.
		public Int32 State					{ get { return( this._State ^ (Int32)0x7D7D7D7D ); } set { this._State = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>現在ポイント</summary>
		// Now Point.
		public Int32 Point					{ get { return( this._Point ^ (Int32)0x7D7D7D7D ); } set { this._Point = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>最終順位</summary>
		// Final rank.
		public Int32 Rank					{ get { return( this._Rank ^ (Int32)0x7D7D7D7D ); } set { this._Rank = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>中間順位</summary>
		// The middle order.
		public Int32 InterimRank			{ get { return( this._InterimRank ^ (Int32)0x7D7D7D7D ); } set { this._InterimRank = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>勝利数</summary>
		// Win count.
		public Int32 Win					{ get { return( this._Win ^ (Int32)0x7D7D7D7D ); } set { this._Win = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>敗北数</summary>
		// Lose count.
		public Int32 Lose					{ get { return( this._Lose ^ (Int32)0x7D7D7D7D ); } set { this._Lose = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>連勝数</summary>
		// Win streak.
		public Int32 Chain					{ get { return( this._Chain ^ (Int32)0x7D7D7D7D ); } set { this._Chain = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ノルマ達成数</summary>
		// Number of quota achievements.
		public Int32 Least					{ get { return( this._Least ^ (Int32)0x7D7D7D7D ); } set { this._Least = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>勝利数(期間限定ポイントアップイベント)</summary>
		// Number of wins (limited-time point-up event).
		public Int32 EventWin				{ get { return( this._EventWin ^ (Int32)0x7D7D7D7D ); } set { this._EventWin = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>敗北数(期間限定ポイントアップイベント)</summary>
		// Defeats (limited-time point-up event).
		public Int32 EventLose				{ get { return( this._EventLose ^ (Int32)0x7D7D7D7D ); } set { this._EventLose = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>連勝数(期間限定ポイントアップイベント)</summary>
		// Win streak (limited-time point-up event).
		public Int32 EventChain				{ get { return( this._EventChain ^ (Int32)0x7D7D7D7D ); } set { this._EventChain = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>連勝ノルマ達成数</summary>
		// Least win streak.
		public UInt64 LeastChain			{ get { return( this._LeastChain ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._LeastChain = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>人数</summary>
		// Number of people.
		public Int32 PlayerCount			{ get { return( this._PlayerCount ^ (Int32)0x7D7D7D7D ); } set { this._PlayerCount = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Sixteen elements by fixed index, in the server's order. The setters mask each value,
			// so 0 is held as 0x7D7D7D7D and 10 as 0x7D7D7D77; the fields must never be assigned
			// directly or the getters would return scrambled numbers.
			this.ClassCode				  = Convert.ToInt32( obj[ 0] );
			this.ColosseumTemplateId	  = Convert.ToInt32( obj[ 1] );
			// LeagueIndex is taken from the message, not from this object's position in
			// RocColosseum.LeagueList, so the two need not match.
			this.LeagueIndex			  = Convert.ToInt32( obj[ 2] );
			this.State					  = Convert.ToInt32( obj[ 3] );
			this.Point					  = Convert.ToInt32( obj[ 4] );
			// Rank (final) and InterimRank (interim) are adjacent at 5 and 6; mixing them up would
			// show the interim standing as the final one.
			this.Rank					  = Convert.ToInt32( obj[ 5] );
			this.InterimRank			  = Convert.ToInt32( obj[ 6] );
			// Win, Lose, Chain, Least and the three event counters occupy 7 to 13 in the same
			// relative order as in RocColosseumBattle, but shifted by six places because of the
			// league-specific fields before them.
			this.Win					  = Convert.ToInt32( obj[ 7] );
			this.Lose					  = Convert.ToInt32( obj[ 8] );
			this.Chain					  = Convert.ToInt32( obj[ 9] );
			this.Least					  = Convert.ToInt32( obj[10] );
			this.EventWin				  = Convert.ToInt32( obj[11] );
			this.EventLose				  = Convert.ToInt32( obj[12] );
			this.EventChain				  = Convert.ToInt32( obj[13] );
			// Only LeastChain is 64-bit unsigned; a negative value makes Convert.ToUInt64 throw
			// OverflowException, leaving PlayerCount at its previous value.
			this.LeastChain				  = Convert.ToUInt64( obj[14] );
			// A nil element gives 0 through Convert.ToInt32.
			this.PlayerCount			  = Convert.ToInt32( obj[15] );
		}
	}
}
