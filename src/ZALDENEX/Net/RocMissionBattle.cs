#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Battle reply with a class code and one masked value.
	/// </summary>
	public class RocMissionBattle : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMissionBattle(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID	</summary>
		/// <summary>
		/// 引当先のクラスID	
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Hoge;
		/// <value>The hoge.</value>
		public Int32 Hoge
		{
			get { return _Hoge ^ (Int32)0x7D7D7D7D; }
			set { this._Hoge = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			// Values outside Int32 range throw OverflowException. A null slot becomes 0.
			this.Hoge = Convert.ToInt32(obj[1]);			//Hoge;
		}	
	}
}
#pragma warning restore 0169,0282
