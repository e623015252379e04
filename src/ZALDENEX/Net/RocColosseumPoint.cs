using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場ポイントリザルト</summary>
	public class RocColosseumPoint : IMsgPack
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
		/// <summary>加算種類</summary>
		// Addition type.
		private Int32 _Type;
		/// <summary>加算値</summary>
		// Added value.
		private Int32 _Value;
		/// <summary>加算ポイント</summary>
		// Point added.
		private Int32 _Point;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>加算種類</summary>
		// Addition type.
		public Int32 Type					{ get { return( this._Type ^ (Int32)0x7D7D7D7D ); } set { this._Type = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>加算値</summary>
		// Added value.
		public Int32 Value					{ get { return( this._Value ^ (Int32)0x7D7D7D7D ); } set { this._Value = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>加算ポイント</summary>
		// Point added.
		public Int32 Point					{ get { return( this._Point ^ (Int32)0x7D7D7D7D ); } set { this._Point = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Four elements in the order class code, type, value, point. Value and Point are
			// separate entries from the server; nothing here derives one from the other. Each is
			// stored XOR-masked, e.g. 100 becomes 0x7D7D7D19.
			this.ClassCode				  = Convert.ToInt32( obj[0] );
			this.Type					  = Convert.ToInt32( obj[1] );
			this.Value					  = Convert.ToInt32( obj[2] );
			// Fewer than four elements throws IndexOutOfRangeException here, after the first three
			// are stored.
			this.Point					  = Convert.ToInt32( obj[3] );
		}
	}
}
