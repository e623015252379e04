using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>闘技場ライバル情報</summary>
	public class RocColosseumRival : IMsgPack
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
		/// <summary>セッションインデックス</summary>
		// Session index.
		private Int32 _SessionIndex;
		/// <summary>プレイヤーID</summary>
		// Player ID.
		private Int32 _PlayerId;
		/// <summary>アイコン</summary>
		// Icon.
		private Int32 _Icon;
		/// <summary>闘技場伝説フラグ</summary>
		// Colosseum legend flag.
		private Int32 _IsColosseumLegend;
		/// <summary>ランク</summary>
		// Rank.
		private Int32 _Rank;
		/// <summary>平均値</summary>
		// Average value.
		private Int32 _Average;
		/// <summary>対戦状態</summary>
		// Against state.
		private Int32 _State;
		/// <summary>テンプレートフラグ</summary>
		// Template flag.
		private Int32 _IsTemplate;
		/// <summary>ポイント</summary>
		// Point.
		private Int32 _Point;
		/// <summary>チャット停止フラグ</summary>
		// Stop flag chat.
		private Int32 _ChatDisabled;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>セッションインデックス</summary>
		// Session index.
		public Int32 SessionIndex			{ get { return( this._SessionIndex ^ (Int32)0x7D7D7D7D ); } set { this._SessionIndex = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>プレイヤーID</summary>
		// Player ID.
		public Int32 PlayerId				{ get { return( this._PlayerId ^ (Int32)0x7D7D7D7D ); } set { this._PlayerId = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>プレイヤー名</summary>
		// Player name.
		public String PlayerName			{ get; protected set; }
		/// <summary>Online-ID</summary>
		public String OnlineId				{ get; protected set; }
		/// <summary>アイコン</summary>
		// Icon.
		public Int32 Icon					{ get { return( this._Icon ^ (Int32)0x7D7D7D7D ); } set { this._Icon = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>闘技場伝説フラグ</summary>
		// Colosseum legend flag.
		public Int32 IsColosseumLegend		{ get { return( this._IsColosseumLegend ^ (Int32)0x7D7D7D7D ); } set { this._IsColosseumLegend = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ランク</summary>
		// Rank.
		public Int32 Rank					{ get { return( this._Rank ^ (Int32)0x7D7D7D7D ); } set { this._Rank = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>平均値</summary>
		// Average value.
		public Int32 Average				{ get { return( this._Average ^ (Int32)0x7D7D7D7D ); } set { this._Average = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>対戦状態</summary>
		// Against state.
		public Int32 State					{ get { return( this._State ^ (Int32)0x7D7D7D7D ); } set { this._State = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>テンプレートフラグ</summary>
		// Template flag.
		public Int32 IsTemplate				{ get { return( this._IsTemplate ^ (Int32)0x7D7D7D7D ); } set { this._IsTemplate = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ポイント</summary>
		// Point.
		public Int32 Point					{ get { return( this._Point ^ (Int32)0x7D7D7D7D ); } set { this._Point = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>チャット停止フラグ</summary>
		// Stop flag chat.
		public Int32 ChatDisabled			{ get { return( this._ChatDisabled ^ (Int32)0x7D7D7D7D ); } set { this._ChatDisabled = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Thirteen elements by fixed index. Unlike RocColosseumRanking, the name and online ID
			// are adjacent at 3 and 4, and Rank comes after the legend flag; the two layouts are
			// not interchangeable.
			this.ClassCode					= Convert.ToInt32( obj[ 0] );
			this.SessionIndex				= Convert.ToInt32( obj[ 1] );
			this.PlayerId					= Convert.ToInt32( obj[ 2] );
			// Both strings are decoded from byte arrays as UTF-8; an element of any other type
			// becomes null through the as cast and GetString throws ArgumentNullException, so a
			// nil name aborts the parse with Icon and the later fields unchanged.
			this.PlayerName					= Encoding.UTF8.GetString( obj[ 3] as byte[] );
			this.OnlineId					= Encoding.UTF8.GetString( obj[ 4] as byte[] );
			this.Icon						= Convert.ToInt32( obj[ 5] );
			this.IsColosseumLegend			= Convert.ToInt32( obj[ 6] );
			this.Rank						= Convert.ToInt32( obj[ 7] );
			// Average, State, IsTemplate and Point pass through unchanged apart from masking;
			// IsTemplate is a flag held as an integer, not a bool.
			this.Average					= Convert.ToInt32( obj[ 8] );
			this.State						= Convert.ToInt32( obj[ 9] );
			this.IsTemplate					= Convert.ToInt32( obj[10] );
			this.Point						= Convert.ToInt32( obj[11] );
			// ChatDisabled is last; a 12-element array throws IndexOutOfRangeException here after
			// every other field is set.
			this.ChatDisabled				= Convert.ToInt32( obj[12] );
		}
	}
}
