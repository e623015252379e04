#pragma warning disable 0282
using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Emergency maintenance notice with a masked start and end time.
	/// </summary>
	public class RocMaintenanceEmergency : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMaintenanceEmergency(){}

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
		/// Text is kept unmasked.
		/// </summary>
		public String Text{ get; protected set; }		///<summary>メンテナンス文言</summary>
		private UInt64 _StartDatetime;				///<summary>メンテナンス開始時刻	</summary>
		/// <summary>
		/// メンテナンス開始時刻	
		/// </summary>
		/// <value>The start datetime.</value>
		public UInt64 StartDatetime
		{
			get { return _StartDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._StartDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		private UInt64 _EndDatetime;				///<summary>メンテナンス終了予定時刻</summary>
		/// <summary>
		/// メンテナンス終了予定時刻
		/// </summary>
		/// <value>The end datetime.</value>
		public UInt64 EndDatetime
		{
			get { return _EndDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._EndDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			// A non-byte[] slot becomes null and GetString throws.
			this.Text = Encoding.UTF8.GetString(obj[1] as byte[]);			//Text;			//メンテナンス文言
			// Negative values make Convert.ToUInt64 throw.
			this.StartDatetime = Convert.ToUInt64(obj[2]);			//StartDatetime;			//メンテナンス開始時刻
			this.EndDatetime = Convert.ToUInt64(obj[3]);			//EndDatetime;			//メンテナンス終了予定時刻
		}	
	}
}
#pragma warning restore 0169,0282
