#pragma warning disable 0282
using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Reply for a single message action: target ids, date and unread flag.
	/// </summary>
	public class RocMessageResult : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMessageResult(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID		</summary>
		/// <summary>
		/// 引当先のクラスID		
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _TargetPlayerId;				///<summary>送信先プレイヤーID	</summary>
		/// <summary>
		/// 送信先プレイヤーID	
		/// </summary>
		/// <value>The identifier of the target player.</value>
		public Int32 TargetPlayerId
		{
			get { return _TargetPlayerId ^ (Int32)0x7D7D7D7D; }
			set { this._TargetPlayerId = value ^ (Int32)0x7D7D7D7D; }
		}
		public String TargetOnlineId{ get; protected set; }		///<summary>送信先オンラインID	</summary>
		private UInt64 _RegisterDate;				///<summary>登録日		</summary>
		/// <summary>
		/// 登録日		
		/// </summary>
		/// <value>The register date.</value>
		public UInt64 RegisterDate
		{
			get { return _RegisterDate ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._RegisterDate = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		private Int32 _IsNew;				///<summary>未読FLG		</summary>
		/// <summary>
		/// 未読FLG		
		/// </summary>
		/// <value>The is new.</value>
		public Int32 IsNew
		{
			get { return _IsNew ^ (Int32)0x7D7D7D7D; }
			set { this._IsNew = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.TargetPlayerId = Convert.ToInt32(obj[1]);			//TargetPlayerId;			//送信先プレイヤーID
			this.TargetOnlineId = Encoding.UTF8.GetString(obj[2] as byte[]);			//TargetOnlineId;			//送信先オンラインID
			// A negative date value makes Convert.ToUInt64 throw.
			this.RegisterDate = Convert.ToUInt64(obj[3]);			//RegisterDate;			//登録日
			this.IsNew = Convert.ToInt32(obj[4]);			//IsNew;			//未読FLG
		}	
	}
}
#pragma warning restore 0169,0282
