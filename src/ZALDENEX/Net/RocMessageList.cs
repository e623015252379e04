#pragma warning disable 0282
using System;
using ZALDENEX.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Message list page, plus the total count reported by the server.
	/// </summary>
	public class RocMessageList : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMessageList(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID</summary>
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
		/// The list array and the total can differ in size. The total comes from its own slot, not
		/// from the array length.
		/// </summary>
		public RocMessage[] MessageList{ get; protected set; }		///<summary>メッセージ情報リスト</summary>
		private Int32 _MessageTotalCount;				///<summary>メッセージ総数	</summary>
		/// <summary>
		/// メッセージ総数	
		/// </summary>
		/// <value>The total count of the message.</value>
		public Int32 MessageTotalCount
		{
			get { return _MessageTotalCount ^ (Int32)0x7D7D7D7D; }
			set { this._MessageTotalCount = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			// If slot 1 is not an object array, null is passed to the helper.
			this.MessageList = MsgPackHelper.ParseArrayList<RocMessage>(obj[1] as object[]);			//MessageList;			//メッセージ情報リスト
			this.MessageTotalCount = Convert.ToInt32(obj[2]);			//MessageTotalCount;			//メッセージ総数
		}	
	}
}
#pragma warning restore 0169,0282
