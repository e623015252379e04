#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Server reply for login. Every number is kept XOR-masked in its private field, and the
	/// properties unmask it on each read and write.
	/// </summary>
	public class RocLogin : IMsgPack
	{
		/// <summary>
		/// The mask constants are not used by the accessors below, which repeat the literal. A
		/// change to the mask must be made in every accessor.
		/// </summary>
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocLogin(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID		</summary>
		/// <summary>
		/// 引当先のクラスID		
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			// XOR with the same mask twice gives the original value back. For example, storing 5
			// keeps 0x7D7D7D78 in the field, and reading it returns 5.
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _IsCreatePlayer;				///<summary>プレイヤー情報登録済み	</summary>
		/// <summary>
		/// プレイヤー情報登録済み	
		/// </summary>
		/// <value>The is create player.</value>
		public Int32 IsCreatePlayer
		{
			// The field starts at 0, so reading it before Parse returns 0x7D7D7D7D rather than 0.
			get { return _IsCreatePlayer ^ (Int32)0x7D7D7D7D; }
			set { this._IsCreatePlayer = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _IsRegisterDevicetoken;				///<summary>デバイストークン未登録	</summary>
		/// <summary>
		/// デバイストークン未登録	
		/// </summary>
		/// <value>The is register devicetoken.</value>
		public Int32 IsRegisterDevicetoken
		{
			get { return _IsRegisterDevicetoken ^ (Int32)0x7D7D7D7D; }
			set { this._IsRegisterDevicetoken = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _TutorialCount;				///<summary>全チュートリアル完了	</summary>
		/// <summary>
		/// 全チュートリアル完了	
		/// </summary>
		/// <value>The tutorial count.</value>
		public Int32 TutorialCount
		{
			get { return _TutorialCount ^ (Int32)0x7D7D7D7D; }
			set { this._TutorialCount = value ^ (Int32)0x7D7D7D7D; }
		}
		private UInt64 _BirthDatetime;				///<summary>登録日＝チュートリアル開始時間</summary>
		/// <summary>
		/// 登録日＝チュートリアル開始時間
		/// </summary>
		/// <value>The birth datetime.</value>
		public UInt64 BirthDatetime
		{
			// The 64-bit fields use the 64-bit mask. Timestamps round-trip exactly because XOR
			// never overflows.
			get { return _BirthDatetime ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._BirthDatetime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		private UInt64 _ServerTime;				///<summary>サーバー時間		</summary>
		/// <summary>
		/// サーバー時間		
		/// </summary>
		/// <value>The server time.</value>
		public UInt64 ServerTime
		{
			get { return _ServerTime ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._ServerTime = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		private Int32 _SmartbeatState;				///<summary>SMARTBEAT状態		</summary>
		/// <summary>
		/// SMARTBEAT状態		
		/// </summary>
		/// <value>The state of the smartbeat.</value>
		public Int32 SmartbeatState
		{
			get { return _SmartbeatState ^ (Int32)0x7D7D7D7D; }
			set { this._SmartbeatState = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Reserve0;				///<summary>予備			</summary>
		/// <summary>
		/// 予備			
		/// </summary>
		/// <value>The reserve0.</value>
		public Int32 Reserve0
		{
			get { return _Reserve0 ^ (Int32)0x7D7D7D7D; }
			set { this._Reserve0 = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Reserve1;				///<summary>予備			</summary>
		/// <summary>
		/// 予備			
		/// </summary>
		/// <value>The reserve1.</value>
		public Int32 Reserve1
		{
			get { return _Reserve1 ^ (Int32)0x7D7D7D7D; }
			set { this._Reserve1 = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			// Convert.ToInt32 throws OverflowException for values outside Int32. A null slot
			// becomes 0.
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.IsCreatePlayer = Convert.ToInt32(obj[1]);			//IsCreatePlayer;			//プレイヤー情報登録済み
			this.IsRegisterDevicetoken = Convert.ToInt32(obj[2]);			//IsRegisterDevicetoken;			//デバイストークン未登録
			this.TutorialCount = Convert.ToInt32(obj[3]);			//TutorialCount;			//全チュートリアル完了
			// Convert.ToUInt64 throws for negative values.
			this.BirthDatetime = Convert.ToUInt64(obj[4]);			//BirthDatetime;			//登録日＝チュートリアル開始時間
			this.ServerTime = Convert.ToUInt64(obj[5]);			//ServerTime;			//サーバー時間
			this.SmartbeatState = Convert.ToInt32(obj[6]);			//SmartbeatState;			//SMARTBEAT状態
			this.Reserve0 = Convert.ToInt32(obj[7]);			//Reserve0;			//予備
			this.Reserve1 = Convert.ToInt32(obj[8]);			//Reserve1;			//予備
		}	
	}
}
#pragma warning restore 0169,0282
