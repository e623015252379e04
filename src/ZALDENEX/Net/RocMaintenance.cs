#pragma warning disable 0282
using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Maintenance notice: a masked class code and a plain UTF-8 text.
	/// </summary>
	public class RocMaintenance : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMaintenance(){}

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
		/// Text is not masked, unlike the numbers.
		/// </summary>
		public String Text{ get; protected set; }		///<summary>メンテナンス本文</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			// If slot 1 is not a byte array, "as" yields null and GetString throws
			// ArgumentNullException.
			this.Text = Encoding.UTF8.GetString(obj[1] as byte[]);			//Text;			//メンテナンス本文
		}	
	}
}
#pragma warning restore 0169,0282
