using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場ライバルリスト情報</summary>
	public class RocColosseumRivalList : IMsgPack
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

		/// <summary>ライバル</summary>
		// Rivals.
		public RocColosseumRival[] RivalList	{ get; protected set; }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Two elements: the class code, then the rivals as a nested array at index 1; an
			// element of another type is passed to ParseArrayList as null by the as cast.
			this.ClassCode				  = Convert.ToInt32( obj[0] );
			this.RivalList				  = MsgPackHelper.ParseArrayList<RocColosseumRival>( obj[1] as object[] );
		}
	}
}
