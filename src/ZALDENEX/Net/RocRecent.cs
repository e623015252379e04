using System;
using System.Text;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0010 【RocRecent】近況生成行為情報
	/// </summary>
	public class RocRecent : IMsgPack
	{

		/// <summary>
		/// Keys for the XOR scrambling. The 64-bit key is used only for RegisterDate.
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
		/// 対象のプレイヤー名
		/// </summary>
		public string TargetPlayerName { get; protected set; }

		/// <summary>
		/// 対象のプレイヤーOID
		/// </summary>
		public string TargetOnlineId { get; protected set; }
		
		/// <summary>
		/// 行為の種別
		/// </summary>
		private int _RecentType;

		/// <summary>
		/// R56時点使われていない
		/// ロビーフレンド動作に利用
		/// </summary>
		private int _RecentValue0;

		/// <summary>
		/// R56時点使われていない
		/// ロビーフレンド動作に利用
		/// </summary>
		private int _RecentValue1;

		/// <summary>
		/// R56時点使われていない
		/// ロビーフレンド動作に利用
		/// </summary>
		private int _RecentValue2;

		/// <summary>
		/// 操作時のDB UTC時刻
		/// 共通関数CoreUtil.GetUnixTimeStamp()が使用できる
		/// </summary>
		private UInt64 _RegisterDate;

		/// <summary>
		/// ライブ配信禁止
		/// </summary>
		private int _TargetChatDisabled;

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Ten positional slots, 0 to 9. The name and OID at 2 and 3 are UTF-8 byte arrays, and
			// the timestamp is at 8.
			ClassCode = Convert.ToInt32(obj[0]);
			TargetPlayerId = Convert.ToInt32(obj[1]);
			// A missing or non-byte-array slot gives null here. GetString then throws
			// ArgumentNullException instead of giving an empty name.
			TargetPlayerName = Encoding.UTF8.GetString(obj[2] as byte[]);
			TargetOnlineId = Encoding.UTF8.GetString(obj[3] as byte[]);
			RecentType = Convert.ToInt32(obj[4]);
			// The RecentValue slots must still be present, because RegisterDate and
			// TargetChatDisabled are read at the fixed indices 8 and 9.
			RecentValue0 = Convert.ToInt32(obj[5]);
			RecentValue1 = Convert.ToInt32(obj[6]);
			RecentValue2 = Convert.ToInt32(obj[7]);
			// Unsigned 64-bit slot: a negative value makes Convert.ToUInt64 throw
			// OverflowException.
			RegisterDate = Convert.ToUInt64(obj[8]);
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
		/// 行為の種別
		/// </summary>
		public Int32 RecentType
		{
			set { _RecentType = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_RecentType ^ XOR_BIT32); }
		}

		/// <summary>
		/// R56時点使われていない
		/// ロビーフレンド動作に利用
		/// </summary>
		public Int32 RecentValue0
		{
			// Stored scrambled like every other Int32 here, whatever use the value has.
			set { _RecentValue0 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_RecentValue0 ^ XOR_BIT32); }
		}

		/// <summary>
		/// R56時点使われていない
		/// ロビーフレンド動作に利用
		/// </summary>
		public Int32 RecentValue1
		{
			set { _RecentValue1 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_RecentValue1 ^ XOR_BIT32); }
		}

		/// <summary>
		/// R56時点使われていない
		/// ロビーフレンド動作に利用
		/// </summary>
		public Int32 RecentValue2
		{
			set { _RecentValue2 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_RecentValue2 ^ XOR_BIT32); }
		}

		/// <summary>
		/// 操作時のDB UTC時刻
		/// 共通関数CoreUtil.GetUnixTimeStamp()が使用できる
		/// </summary>
		public UInt64 RegisterDate
		{
			// Scrambled with the 64-bit key. The getter returns the plain timestamp that was set.
			set { _RegisterDate = value ^ XOR_BIT64; }
			get { return _RegisterDate ^ XOR_BIT64; }
		}

		/// <summary>
		/// ライブ配信禁止
		/// </summary>
		public Int32 TargetChatDisabled
		{
			set { _TargetChatDisabled = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_TargetChatDisabled ^ XOR_BIT32); }
		}

		#endregion

	}

}
