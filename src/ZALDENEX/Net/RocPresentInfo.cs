using System;
using System.Text;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0009 ギフト個別情報
	/// </summary>
	public class RocPresentInfo : IMsgPack
	{

		/// <summary>
		/// Same key values as the other message classes. Changing a key here changes only this
		/// class's in-memory form.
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
		/// インデックス
		/// </summary>
		private int _Index;

		/// <summary>
		/// 受取日
		/// </summary>
		private ulong _RegisterDate;

		/// <summary>
		/// 破棄予定日
		/// </summary>
		private ulong _DeleteDate;

		/// <summary>
		/// 新規
		/// </summary>
		private int _IsNew;

		/// <summary>
		/// 報酬タイプ
		/// </summary>
		private int _Type;

		/// <summary>
		/// メッセージテキストID
		/// </summary>
		private int _MessageTextId;

		/// <summary>
		/// 送信者名
		/// </summary>
		public string PlayerName { get; protected set; }

		/// <summary>
		/// 送信者OID
		/// </summary>
		public string OnlineId { get; protected set; }

		/// <summary>
		/// ギフトメッセージ　40
		/// </summary>
		public string Message { get; protected set; }

		/// <summary>
		/// 報酬Value0
		/// </summary>
		private int _Value0;

		/// <summary>
		/// 報酬Value1
		/// </summary>
		private int _Value1;

		/// <summary>
		/// 報酬Value2
		/// </summary>
		private int _Value2;

		/// <summary>
		/// 報酬Value3
		/// </summary>
		private int _Value3;

		/// <summary>
		/// ギフト抽出条件
		/// </summary>
		public RocPresentEntry[] EntryList { get; protected set; }

		/// <summary>
		/// チャット行為禁止
		/// </summary>
		private int _ChatDisabled;

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Sixteen positional slots, 0 to 15. Inserting or reordering a line here misreads
			// every slot that follows.
			ClassCode = Convert.ToInt32(obj[0]);
			Index = Convert.ToInt32(obj[1]);
			// Convert.ToUInt64 throws OverflowException if the slot holds a negative number.
			RegisterDate = Convert.ToUInt64(obj[2]);
			DeleteDate = Convert.ToUInt64(obj[3]);
			IsNew = Convert.ToInt32(obj[4]);
			Type = Convert.ToInt32(obj[5]);
			MessageTextId = Convert.ToInt32(obj[6]);
			// `as byte[]` yields null when a slot is not a byte array. Encoding.UTF8.GetString
			// then throws ArgumentNullException instead of returning an empty name.
			PlayerName = Encoding.UTF8.GetString(obj[7] as byte[]);
			OnlineId = Encoding.UTF8.GetString(obj[8] as byte[]);
			Message = Encoding.UTF8.GetString(obj[9] as byte[]);
			Value0 = Convert.ToInt32(obj[10]);
			Value1 = Convert.ToInt32(obj[11]);
			Value2 = Convert.ToInt32(obj[12]);
			Value3 = Convert.ToInt32(obj[13]);
			// The entry list sits at slot 14, before ChatDisabled at 15.
			EntryList = MsgPackHelper.ParseArrayList<RocPresentEntry>(obj[14] as object[]);
			ChatDisabled = Convert.ToInt32(obj[15]);

		}

		#region override property accessor

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		public Int32 ClassCode
		{
			// The casts only reinterpret bits in the default unchecked context, so every Int32
			// round-trips. For example, -1 is stored as ~XOR_BIT32 and read back as -1.
			set { _ClassCode = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClassCode ^ XOR_BIT32); }
		}

		/// <summary>
		/// インデックス
		/// </summary>
		public Int32 Index
		{
			set { _Index = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_Index ^ XOR_BIT32); }
		}

		/// <summary>
		/// 受取日
		/// </summary>
		public UInt64 RegisterDate
		{
			// The 64-bit dates use the 64-bit key. Field and key are both ulong, so no casts are
			// needed.
			set { _RegisterDate = value ^ XOR_BIT64; }
			get { return _RegisterDate ^ XOR_BIT64; }
		}

		/// <summary>
		/// 破棄予定日
		/// </summary>
		public UInt64 DeleteDate
		{
			set { _DeleteDate = value ^ XOR_BIT64; }
			get { return _DeleteDate ^ XOR_BIT64; }
		}

		/// <summary>
		/// 新規
		/// </summary>
		public Int32 IsNew
		{
			set { _IsNew = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_IsNew ^ XOR_BIT32); }
		}

		/// <summary>
		/// 報酬タイプ
		/// </summary>
		public Int32 Type
		{
			set { _Type = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_Type ^ XOR_BIT32); }
		}

		/// <summary>
		/// メッセージテキストID
		/// </summary>
		public Int32 MessageTextId
		{
			set { _MessageTextId = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_MessageTextId ^ XOR_BIT32); }
		}

		/// <summary>
		/// 報酬Value0
		/// </summary>
		public Int32 Value0
		{
			set { _Value0 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_Value0 ^ XOR_BIT32); }
		}

		/// <summary>
		/// 報酬Value1
		/// </summary>
		public Int32 Value1
		{
			set { _Value1 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_Value1 ^ XOR_BIT32); }
		}

		/// <summary>
		/// 報酬Value2
		/// </summary>
		public Int32 Value2
		{
			set { _Value2 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_Value2 ^ XOR_BIT32); }
		}

		/// <summary>
		/// 報酬Value3
		/// </summary>
		public Int32 Value3
		{
			set { _Value3 = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_Value3 ^ XOR_BIT32); }
		}

		/// <summary>
		/// チャット行為禁止
		/// </summary>
		public Int32 ChatDisabled
		{
			set { _ChatDisabled = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ChatDisabled ^ XOR_BIT32); }
		}

		#endregion

	}

}
