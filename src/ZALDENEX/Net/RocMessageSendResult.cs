#pragma warning disable 0282
using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Reply after sending a message, carrying the day's send count.
	/// </summary>
	public class RocMessageSendResult : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMessageSendResult(){}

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
		/// <summary>
		/// The per-day count is masked like the other numbers.
		/// </summary>
		private Int32 _MessageOnedayCount;				///<summary>1日のメッセージ送信数	</summary>
		/// <summary>
		/// 1日のメッセージ送信数	
		/// </summary>
		/// <value>The message oneday count.</value>
		public Int32 MessageOnedayCount
		{
			get { return _MessageOnedayCount ^ (Int32)0x7D7D7D7D; }
			set { this._MessageOnedayCount = value ^ (Int32)0x7D7D7D7D; }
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
			this.RegisterDate = Convert.ToUInt64(obj[3]);			//RegisterDate;			//登録日
			// A count outside Int32 range throws OverflowException.
			this.MessageOnedayCount = Convert.ToInt32(obj[4]);			//MessageOnedayCount;			//1日のメッセージ送信数
		}	
	}
}
#pragma warning restore 0169,0282
