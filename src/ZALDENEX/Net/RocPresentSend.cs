/*
 * Holds one decoded send-request record. Parse reads a class code, a target id, a UTF-8 string and
 * a nested list from positions 0 to 3. The two ints are kept XOR-masked with XOR_BIT32 and are
 * unmasked only when read.
 */
using System;
using System.Text;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0013 ギフト送信リクエスト
	/// </summary>
	public class RocPresentSend : IMsgPack
	{

		protected const byte XOR_BIT8 = 125;
		protected const UInt16 XOR_BIT16 = 32125;
		protected const UInt32 XOR_BIT32 = 2105376125;
		protected const UInt64 XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		private int _ClassCode;

		/// <summary>
		/// 送信先ユーザーID
		/// </summary>
		private int _TargetPlayerId;

		/// <summary>
		/// 送信先ユーザーOID
		/// </summary>
		public string TargetOnlineId { get; protected set; }

		/// <summary>
		/// 破棄する中間生成物ギフト
		/// </summary>
		public RocValueInfo[] DisposeList { get; protected set; }

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse( object[] obj )
		{
			ClassCode = Convert.ToInt32(obj[0]);
			TargetPlayerId = Convert.ToInt32(obj[1]);
			// obj[2] must be a byte array. Any other type becomes null through the as cast, and
			// GetString then throws.
			TargetOnlineId = Encoding.UTF8.GetString(obj[2] as byte[]);
			// The nested list is kept exactly as the helper returns it, with no masking applied.
			DisposeList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[3] as object[]);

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
		/// 送信先ユーザーID
		/// </summary>
		public Int32 TargetPlayerId
		{
			set { _TargetPlayerId = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_TargetPlayerId ^ XOR_BIT32); }
		}

		#endregion

	}

}
