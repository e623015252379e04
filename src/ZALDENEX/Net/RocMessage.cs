#pragma warning disable 0282
using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// One player message. The numbers are masked and the strings are plain.
	/// </summary>
	public class RocMessage : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMessage(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID			</summary>
		/// <summary>
		/// 引当先のクラスID			
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _TargetPlayerId;				///<summary>送信先プレイヤーID		</summary>
		/// <summary>
		/// 送信先プレイヤーID		
		/// </summary>
		/// <value>The identifier of the target player.</value>
		public Int32 TargetPlayerId
		{
			get { return _TargetPlayerId ^ (Int32)0x7D7D7D7D; }
			set { this._TargetPlayerId = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _TargetPlayerIcon;				///<summary>送信先プレイヤーアイコン	</summary>
		/// <summary>
		/// 送信先プレイヤーアイコン	
		/// </summary>
		/// <value>The target player icon.</value>
		public Int32 TargetPlayerIcon
		{
			get { return _TargetPlayerIcon ^ (Int32)0x7D7D7D7D; }
			set { this._TargetPlayerIcon = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// The name and online id are stored as decoded strings with no masking.
		/// </summary>
		public String TargetPlayerName{ get; protected set; }		///<summary>送信先プレイヤー名		</summary>
		public String TargetOnlineId{ get; protected set; }		///<summary>送信先オンラインID		</summary>
		private UInt64 _RegisterDate;				///<summary>登録日			</summary>
		/// <summary>
		/// 登録日			
		/// </summary>
		/// <value>The register date.</value>
		public UInt64 RegisterDate
		{
			get { return _RegisterDate ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._RegisterDate = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		public String Title{ get; protected set; }		///<summary>件名			</summary>
		public String Text{ get; protected set; }		///<summary>本文			</summary>
		private Int32 _IsNew;				///<summary>未読FLG			</summary>
		/// <summary>
		/// 未読FLG			
		/// </summary>
		/// <value>The is new.</value>
		public Int32 IsNew
		{
			get { return _IsNew ^ (Int32)0x7D7D7D7D; }
			set { this._IsNew = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _TargetChatDisabled;				///<summary>送信先チャット拒否FLG</summary>
		/// <summary>
		/// 送信先チャット拒否FLG
		/// </summary>
		/// <value>The target chat disabled.</value>
		public Int32 TargetChatDisabled
		{
			get { return _TargetChatDisabled ^ (Int32)0x7D7D7D7D; }
			set { this._TargetChatDisabled = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.TargetPlayerId = Convert.ToInt32(obj[1]);			//TargetPlayerId;			//送信先プレイヤーID
			this.TargetPlayerIcon = Convert.ToInt32(obj[2]);			//TargetPlayerIcon;			//送信先プレイヤーアイコン
			// Every text slot must be a byte array. Otherwise "as" yields null and GetString
			// throws.
			this.TargetPlayerName = Encoding.UTF8.GetString(obj[3] as byte[]);			//TargetPlayerName;			//送信先プレイヤー名
			this.TargetOnlineId = Encoding.UTF8.GetString(obj[4] as byte[]);			//TargetOnlineId;			//送信先オンラインID
			this.RegisterDate = Convert.ToUInt64(obj[5]);			//RegisterDate;			//登録日
			this.Title = Encoding.UTF8.GetString(obj[6] as byte[]);			//Title;			//件名
			this.Text = Encoding.UTF8.GetString(obj[7] as byte[]);			//Text;			//本文
			// The flags are kept as Int32 values, not bool, so the server's numbers pass through
			// unchanged.
			this.IsNew = Convert.ToInt32(obj[8]);			//IsNew;			//未読FLG
			this.TargetChatDisabled = Convert.ToInt32(obj[9]);			//TargetChatDisabled;			//送信先チャット拒否FLG
		}	
	}
}
#pragma warning restore 0169,0282
