#pragma warning disable 0282
using System;
using ZALDENEX.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Hex info split into the current hex and the next hexes.
	/// </summary>
	public class RocMissionHexinfo : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMissionHexinfo(){}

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
		/// <summary>
		/// Current is an array even though it describes one position, matching the wire format.
		/// </summary>
		public RocMissionHex[] Current{ get; protected set; }		///<summary>今居るヘックスの情報	</summary>
		public RocMissionHex[] Next{ get; protected set; }		///<summary>次のへックス情報	</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.Current = MsgPackHelper.ParseArrayList<RocMissionHex>(obj[1] as object[]);			//Current;			//今居るヘックスの情報
			this.Next = MsgPackHelper.ParseArrayList<RocMissionHex>(obj[2] as object[]);			//Next;			//次のへックス情報
		}	
	}
}
#pragma warning restore 0169,0282
