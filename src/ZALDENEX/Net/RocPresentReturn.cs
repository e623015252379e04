/*
 * Holds one decoded reply-result record. Parse takes positions 0 to 3 of the unpacked array: a
 * UTF-8 byte string at position 2 and ints elsewhere. Each int is stored XOR-masked with XOR_BIT32
 * by its setter and unmasked by its getter, while the string is kept as decoded.
 */
using System;
using System.Text;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0014 ギフト返信結果
	/// </summary>
	public class RocPresentReturn : IMsgPack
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
		/// 返信に使用したギフトのインデックス
		/// </summary>
		private int _ReturnPresentIndex;

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse( object[] obj )
		{
			ClassCode = Convert.ToInt32(obj[0]);
			TargetPlayerId = Convert.ToInt32(obj[1]);
			// If obj[2] is not a byte array, the as cast yields null and Encoding.UTF8.GetString
			// throws ArgumentNullException.
			TargetOnlineId = Encoding.UTF8.GetString(obj[2] as byte[]);
			ReturnPresentIndex = Convert.ToInt32(obj[3]);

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
			// The uint casts only reinterpret the 32 bits, so negative ids round-trip unchanged.
			set { _TargetPlayerId = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_TargetPlayerId ^ XOR_BIT32); }
		}

		/// <summary>
		/// 返信に使用したギフトのインデックス
		/// </summary>
		public Int32 ReturnPresentIndex
		{
			set { _ReturnPresentIndex = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ReturnPresentIndex ^ XOR_BIT32); }
		}

		#endregion

	}

}
