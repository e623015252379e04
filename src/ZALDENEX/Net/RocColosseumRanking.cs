using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>闘技場ランキング情報</summary>
	public class RocColosseumRanking : IMsgPack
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
		/// <summary>ランク</summary>
		// Rank.
		private Int32 _Rank;
		/// <summary>ポイント</summary>
		// Point.
		private Int32 _Point;
		/// <summary>プレイヤーID</summary>
		// Player ID.
		private Int32 _PlayerId;
		/// <summary>アイコン</summary>
		// Icon.
		private Int32 _Icon;
		/// <summary>闘技場伝説フラグ</summary>
		// Colosseum legend flag.
		private Int32 _IsColosseumLegend;
		/// <summary>チャット停止フラグ</summary>
		// Stop flag chat.
		private Int32 _ChatDisabled;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ランク</summary>
		// Rank.
		public Int32 Rank					{ get { return( this._Rank ^ (Int32)0x7D7D7D7D ); } set { this._Rank = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>ポイント</summary>
		// Point.
		public Int32 Point					{ get { return( this._Point ^ (Int32)0x7D7D7D7D ); } set { this._Point = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>プレイヤーID</summary>
		// Player ID.
		public Int32 PlayerId				{ get { return( this._PlayerId ^ (Int32)0x7D7D7D7D ); } set { this._PlayerId = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>プレイヤー名</summary>
		// Player name.
		public String PlayerName			{ get; protected set; }
		/// <summary>アイコン</summary>
		// Icon.
		public Int32 Icon					{ get { return( this._Icon ^ (Int32)0x7D7D7D7D ); } set { this._Icon = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>闘技場伝説フラグ</summary>
		// Colosseum legend flag.
		public Int32 IsColosseumLegend		{ get { return( this._IsColosseumLegend ^ (Int32)0x7D7D7D7D ); } set { this._IsColosseumLegend = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>チャット停止フラグ</summary>
		// Stop flag chat.
		public Int32 ChatDisabled			{ get { return( this._ChatDisabled ^ (Int32)0x7D7D7D7D ); } set { this._ChatDisabled = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>PSN OnlineId</summary>
		public String PsnOnlineId			{ get; protected set; }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Nine elements by fixed index; the two strings at 4 and 8 are interleaved with the
			// masked integers. Strings are not masked.
			this.ClassCode					= Convert.ToInt32( obj[0] );
			this.Rank						= Convert.ToInt32( obj[1] );
			this.Point						= Convert.ToInt32( obj[2] );
			this.PlayerId					= Convert.ToInt32( obj[3] );
			// The name arrives as raw bytes and is decoded as UTF-8. If the element is not a
			// byte[], for example nil or an already decoded string, the as cast yields null and
			// GetString throws ArgumentNullException, leaving Icon and the later fields at their
			// previous values.
			this.PlayerName					= Encoding.UTF8.GetString( obj[4] as byte[] );
			this.Icon						= Convert.ToInt32( obj[5] );
			// The flags are kept as Int32 rather than bool, so any nonzero value the server sends
			// is preserved as is.
			this.IsColosseumLegend			= Convert.ToInt32( obj[6] );
			this.ChatDisabled				= Convert.ToInt32( obj[7] );
			this.PsnOnlineId				= Encoding.UTF8.GetString( obj[8] as byte[] );
		}
	}
}
