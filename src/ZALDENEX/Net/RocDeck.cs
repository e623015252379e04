using System;

namespace ZALDENEX.Net
{
	/// <summary>デッキ情報</summary>
	public class RocDeck : IMsgPack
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
		/// <summary>デッキ番号</summary>
		// Deck Index.
		private Int32 _Index;
		/// <summary>カードインデックスリスト</summary>
		// card index list.
		private Int32[] _CardIndexList;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>デッキ番号</summary>
		// Deck Index.
		public Int32 Index					{ get { return( this._Index ^ (Int32)0x7D7D7D7D ); } set { this._Index = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>カードインデックスリスト</summary>
		// card index list.
		public Int32[] CardIndexList
		{
			// Returns a fresh unmasked copy on every call, so changing the returned array never
			// alters the stored list. Requires a value to have been set first.
			get
			{
				Int32[] arr = new Int32[_CardIndexList.Length];
				for ( Int32 i = 0 ; i < _CardIndexList.Length ; i++ )
				{
					arr[i] = ( _CardIndexList[i] ^ (Int32)0x7D7D7D7D );
				}
				return arr;
			}
			// Keeps the caller's array and masks its elements in place, so that array afterwards
			// holds masked values; value must not be null.
			set
			{
				this._CardIndexList = value;
				for ( Int32 i = 0 ; i < value.Length ; i++ )
				{
					this._CardIndexList[ i ] = this._CardIndexList[ i ] ^ (Int32)0x7D7D7D7D;
				}
			}
		}

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			this.ClassCode				  = Convert.ToInt32( obj[0] );
			this.Index					  = Convert.ToInt32( obj[1] );
			this.CardIndexList			  = MsgPackHelper.ParseToPrimitiveArray<Int32>( obj[2] as object[] );
		}
	}
}
