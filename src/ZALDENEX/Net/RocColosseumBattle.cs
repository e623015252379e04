using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場バトル情報</summary>
	public class RocColosseumBattle : IMsgPack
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
		/// <summary>結果</summary>
		// Result.
		private Int32 _Result;
		/// <summary>累計勝利数</summary>
		// Total win count.
		private Int32 _TotalWinCount;
		/// <summary>累計敗北数</summary>
		// Total lose count.
		private Int32 _TotalLoseCount;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode					{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>勝利数</summary>
		// Win count.
		public Int32 Win						{ get { return( this._Win ^ (Int32)0x7D7D7D7D ); } set { this._Win = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>敗北数</summary>
		// Lose count.
		public Int32 Lose						{ get { return( this._Lose ^ (Int32)0x7D7D7D7D ); } set { this._Lose = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>連勝数</summary>
		// Win streak.
		public Int32 Chain						{ get { return( this._Chain ^ (Int32)0x7D7D7D7D ); } set { this._Chain = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ノルマ達成数</summary>
		// Number of quota achievements.
		public Int32 Least						{ get { return( this._Least ^ (Int32)0x7D7D7D7D ); } set { this._Least = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>勝利数(期間限定ポイントアップイベント)</summary>
		// Number of wins (limited-time point-up event).
		public Int32 EventWin					{ get { return( this._EventWin ^ (Int32)0x7D7D7D7D ); } set { this._EventWin = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>敗北数(期間限定ポイントアップイベント)</summary>
		// Defeats (limited-time point-up event).
		public Int32 EventLose					{ get { return( this._EventLose ^ (Int32)0x7D7D7D7D ); } set { this._EventLose = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>連勝数(期間限定ポイントアップイベント)</summary>
		// Win streak (limited-time point-up event).
		public Int32 EventChain					{ get { return( this._EventChain ^ (Int32)0x7D7D7D7D ); } set { this._EventChain = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>連勝ノルマ達成数</summary>
		// Least win streak.
		public UInt64 LeastChain				{ get { return( this._LeastChain ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._LeastChain = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>結果</summary>
		// Result.
		public Int32 Result						{ get { return( this._Result ^ (Int32)0x7D7D7D7D ); } set { this._Result = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ライバルカード</summary>
		// Rival card.
		public RocColosseumRivalCard[] RivalCardList	{ get; protected set; }
		/// <summary>Reward present information</summary>
		public RocPresentInfo[] RewardList	{ get; protected set; }
		/// <summary>NPC Reward present information</summary>
		public RocPresentInfo[] NpcRewardList	{ get; protected set; }
		/// <summary>累計勝利数</summary>
		// Total win count.
		public Int32 TotalWinCount				{ get { return( this._TotalWinCount ^ (Int32)0x7D7D7D7D ); } set { this._TotalWinCount = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>累計敗北数</summary>
		// Total lose count.
		public Int32 TotalLoseCount				{ get { return( this._TotalLoseCount ^ (Int32)0x7D7D7D7D ); } set { this._TotalLoseCount = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>Battle log rows: [event, player, card index, ability template id, status index, attack count]</summary>
		public object[] BattleLog				{ get; protected set; }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Fifteen elements are read by fixed index, so the server array needs at least 15
			// entries; fewer throws IndexOutOfRangeException with the fields before the missing
			// one already replaced. Each value passes through its setter and is stored XOR-masked
			// with 0x7D7D7D7D.
			this.ClassCode				  = Convert.ToInt32( obj[ 0] );
			this.Win					  = Convert.ToInt32( obj[ 1] );
			this.Lose					  = Convert.ToInt32( obj[ 2] );
			this.Chain					  = Convert.ToInt32( obj[ 3] );
			this.Least					  = Convert.ToInt32( obj[ 4] );
			this.EventWin				  = Convert.ToInt32( obj[ 5] );
			this.EventLose				  = Convert.ToInt32( obj[ 6] );
			this.EventChain				  = Convert.ToInt32( obj[ 7] );
			// LeastChain alone is unsigned 64-bit here; Convert.ToUInt64 throws OverflowException
			// on a negative value instead of wrapping it.
			this.LeastChain				  = Convert.ToUInt64( obj[ 8] );
			this.Result					  = Convert.ToInt32( obj[ 9] );
			// Three nested lists sit between Result and the totals, so the totals are at 13 and
			// 14, not right after the event counters. Each uses an as cast, which turns an element
			// of another type into null before ParseArrayList sees it.
			this.RivalCardList			  = MsgPackHelper.ParseArrayList<RocColosseumRivalCard>( obj[10] as object[] );
			this.RewardList				  = MsgPackHelper.ParseArrayList<RocPresentInfo>( obj[11] as object[] );
			// RewardList and NpcRewardList share RocPresentInfo; only their position, 11 versus
			// 12, tells them apart, so swapping the indices would silently swap the two reward
			// sets.
			this.NpcRewardList			  = MsgPackHelper.ParseArrayList<RocPresentInfo>( obj[12] as object[] );
			// A nil element converts to 0 rather than failing.
			this.TotalWinCount			  = Convert.ToInt32( obj[13] );
			this.TotalLoseCount			  = Convert.ToInt32( obj[14] );
			this.BattleLog				  = ( obj.Length > 15 ) ? obj[15] as object[] : null;
		}
	}
}
