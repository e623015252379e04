using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場状態</summary>
	public class RocColosseum : IMsgPack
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
		/// <summary>開催期間(残り秒)</summary>
		// Opening period (least seconds).
		private UInt64 _LeastDatetime;
		/// <summary>状態</summary>
		// State.
		private Int32 _State;
		/// <summary>開催期間(開始)</summary>
		// Opening period (start).
		private UInt64 _StartDatetime;
		/// <summary>開催期間(終了)</summary>
		// Opening period (end).
		private UInt64 _EndDatetime;
		/// <summary>中間発表期間(開始)</summary>
		// Interim result period (start).
		private UInt64 _InterimStartDatetime;
		/// <summary>中間発表期間(終了)</summary>
		// Interim result period (end).
		private UInt64 _InterimEndDatetime;
		/// <summary>決勝期間(開始)</summary>
		// Second phase period (start).
		private UInt64 _SecondStartDatetime;
		/// <summary>決勝期間(終了)</summary>
		// Second phase period (end).
		private UInt64 _SecondEndDatetime;
		/// <summary>累計勝利数</summary>
		// Total win count.
		private Int32 _TotalWinCount;
		/// <summary>累計敗北数</summary>
		// Total lose count.
		private Int32 _TotalLoseCount;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>闘技場テンプレートID</summary>
		// Colosseum template ID.
		public Int32 ColosseumTemplateId	{ get { return( this._ColosseumTemplateId ^ (Int32)0x7D7D7D7D ); } set { this._ColosseumTemplateId = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>開催期間(残り秒)</summary>
		// Opening period (least seconds).
		public UInt64 LeastDatetime			{ get { return( this._LeastDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._LeastDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>リーグリスト</summary>
		// League list.
		public RocColosseumLeague[] LeagueList	{ get; protected set; }
		/// <summary>状態</summary>
		// State.
		public Int32 State					{ get { return( this._State ^ (Int32)0x7D7D7D7D ); } set { this._State = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>開催期間(開始)</summary>
		// Opening period (start).
		public UInt64 StartDatetime			{ get { return( this._StartDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._StartDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>開催期間(終了)</summary>
		// Opening period (end).
		public UInt64 EndDatetime			{ get { return( this._EndDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._EndDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>中間発表期間(開始)</summary>
		// Interim result period (start).
		public UInt64 InterimStartDatetime	{ get { return( this._InterimStartDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._InterimStartDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>中間発表期間(終了)</summary>
		// Interim result period (end).
		public UInt64 InterimEndDatetime	{ get { return( this._InterimEndDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._InterimEndDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>決勝期間(開始)</summary>
		// Second phase period (start).
		public UInt64 SecondStartDatetime	{ get { return( this._SecondStartDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._SecondStartDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>決勝期間(終了)</summary>
		// Second period (end).
		public UInt64 SecondEndDatetime		{ get { return( this._SecondEndDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D ); } set { this._SecondEndDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; } }
		/// <summary>累計勝利数</summary>
		// Total win count.
		public Int32 TotalWinCount			{ get { return( this._TotalWinCount ^ (Int32)0x7D7D7D7D ); } set { this._TotalWinCount = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>累計敗北数</summary>
		// Total lose count.
		public Int32 TotalLoseCount			{ get { return( this._TotalLoseCount ^ (Int32)0x7D7D7D7D ); } set { this._TotalLoseCount = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Indices follow the server's array layout, not the field declaration order; the list
			// at index 3 sits between the remaining-time value and State. Every assignment goes
			// through the property setter so the field is stored XOR-masked, e.g. 5 is held as
			// 0x7D7D7D78 and read back as 5. A shorter array throws IndexOutOfRangeException after
			// the earlier fields have already been overwritten.
			this.ClassCode				  = Convert.ToInt32( obj[ 0] );
			this.ColosseumTemplateId	  = Convert.ToInt32( obj[ 1] );
			// Convert.ToUInt64 throws OverflowException for a negative number, so this value and
			// the period values at indices 5 to 10 must arrive non-negative; a nil element becomes
			// 0, stored as 0x7D7D7D7D7D7D7D7D.
			this.LeastDatetime			  = Convert.ToUInt64( obj[ 2] );
			// The as cast gives null when element 3 is not an object array, and that null is what
			// ParseArrayList receives.
			this.LeagueList				  = MsgPackHelper.ParseArrayList<RocColosseumLeague>( obj[ 3] as object[] );
			this.State					  = Convert.ToInt32( obj[ 4] );
			this.StartDatetime			  = Convert.ToUInt64( obj[ 5] );
			this.EndDatetime			  = Convert.ToUInt64( obj[ 6] );
			this.InterimStartDatetime	  = Convert.ToUInt64( obj[ 7] );
			this.InterimEndDatetime		  = Convert.ToUInt64( obj[ 8] );
			this.SecondStartDatetime	  = Convert.ToUInt64( obj[ 9] );
			this.SecondEndDatetime		  = Convert.ToUInt64( obj[10] );
			// The totals use Convert.ToInt32, which throws OverflowException for a value outside
			// the Int32 range.
			this.TotalWinCount			  = Convert.ToInt32( obj[11] );
			this.TotalLoseCount			  = Convert.ToInt32( obj[12] );
		}
	}
}
