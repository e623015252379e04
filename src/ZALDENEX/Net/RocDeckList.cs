using System;

namespace ZALDENEX.Net
{
	/// <summary>デッキリスト情報</summary>
	public class RocDeckList : IMsgPack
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

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>デッキ</summary>
		// Deck.
		public RocDeck[] DeckList	{ get; protected set; }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Two elements: the class code, then the decks as a nested array at index 1. An
			// element that is not an object array reaches ParseArrayList as null through the as
			// cast.
			this.ClassCode				  = Convert.ToInt32( obj[0] );
			this.DeckList				  = MsgPackHelper.ParseArrayList<RocDeck>( obj[1] as object[] );
		}
	}
}
