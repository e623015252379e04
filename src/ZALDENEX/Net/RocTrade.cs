using System;
using System.Text;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0037 [RocTrade]交換依頼情報
	/// </summary>
	public class RocTrade : IMsgPack
	{

		/// <summary>
		/// Keys for the XOR scrambling. The 64-bit key is cast to Int64 below, because this class
		/// keeps signed dates.
		/// </summary>
		protected const byte XOR_BIT8 = 125;
		protected const UInt16 XOR_BIT16 = 32125;
		protected const UInt32 XOR_BIT32 = 2105376125;
		protected const UInt64 XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		private int _ClassCode;

		/// <summary>
		/// 対象のプレイヤーID
		/// </summary>
		private int _TargetPlayerId;
		
		/// <summary>
		/// アイコン
		/// </summary>
		private int _TargetPlayerIcon;

		/// <summary>
		/// 対象のプレイヤー名
		/// </summary>
		public string TargetPlayerName { get; protected set; }

		/// <summary>
		/// 対象のプレイヤーOID
		/// </summary>
		public string TargetOnlineId { get; protected set; }
		
		/// <summary>
		/// 依頼を受け取った日時
		/// </summary>
		private Int64 _RegisterDate;

		/// <summary>
		/// 依頼の破棄予定日時
		/// </summary>
		private Int64 _DeleteDate;

		/// <summary>
		/// 依頼のステータス
		/// </summary>
		private int _State;

		/// <summary>
		/// 新依頼かどうか
		/// </summary>
		private int _IsNew;

		/// <summary>
		/// チャット行為禁止
		/// </summary>
		private int _TargetChatDisabled;

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Ten positional slots. The dates at 5 and 6 are signed Int64 here, unlike the ulong
			// dates elsewhere. Convert.ToInt64 throws OverflowException above Int64.MaxValue.
			ClassCode = Convert.ToInt32(obj[0]);
			TargetPlayerId = Convert.ToInt32(obj[1]);
			TargetPlayerIcon = Convert.ToInt32(obj[2]);
			TargetPlayerName = Encoding.UTF8.GetString(obj[3] as byte[]);
			TargetOnlineId = Encoding.UTF8.GetString(obj[4] as byte[]);
			RegisterDate = Convert.ToInt64(obj[5]);
			DeleteDate = Convert.ToInt64(obj[6]);
			State = Convert.ToInt32(obj[7]);
			IsNew = Convert.ToInt32(obj[8]);
			TargetChatDisabled = Convert.ToInt32(obj[9]);

		}

		#region override property accessor

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		public Int32 ClassCode
		{
			set { _ClassCode = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClassCode ^ XOR_BIT32); }
		}

		/// <summary>
		/// 対象のプレイヤーID
		/// </summary>
		public Int32 TargetPlayerId
		{
			set { _TargetPlayerId = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_TargetPlayerId ^ XOR_BIT32); }
		}
		
		/// <summary>
		/// アイコン
		/// </summary>
		public Int32 TargetPlayerIcon
		{
			set { _TargetPlayerIcon = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_TargetPlayerIcon ^ XOR_BIT32); }
		}

		/// <summary>
		/// 依頼を受け取った日時
		/// </summary>
		public Int64 RegisterDate
		{
			// Casting XOR_BIT64 to Int64 compiles only because the constant is below
			// Int64.MaxValue. The XOR yields the same bits as the unsigned form.
			set { _RegisterDate = value ^ (Int64)XOR_BIT64; }
			get { return _RegisterDate ^ (Int64)XOR_BIT64; }
		}

		/// <summary>
		/// 依頼の破棄予定日時
		/// </summary>
		public Int64 DeleteDate
		{
			set { _DeleteDate = value ^ (Int64)XOR_BIT64; }
			get { return _DeleteDate ^ (Int64)XOR_BIT64; }
		}

		/// <summary>
		/// 依頼のステータス
		/// </summary>
		public Int32 State
		{
			// The raw _State is scrambled, so compare trade states only through this getter.
			set { _State = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_State ^ XOR_BIT32); }
		}

		/// <summary>
		/// 新依頼かどうか
		/// </summary>
		public Int32 IsNew
		{
			set { _IsNew = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_IsNew ^ XOR_BIT32); }
		}

		/// <summary>
		/// チャット行為禁止
		/// </summary>
		public Int32 TargetChatDisabled
		{
			set { _TargetChatDisabled = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_TargetChatDisabled ^ XOR_BIT32); }
		}

		#endregion

	}

}
