using System;
using System.Text;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// M 0038 ユーザ広告バナー画像
	/// </summary>
	public class RocSignboardImage : IMsgPack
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
		/// 看板
		/// </summary>
		public string Signboard { get; protected set; }

		/// <summary>
		/// パース処理 メッセージパックをデータクラスに変換する
		/// </summary>
		/// <param name="obj"></param>
		public void Parse(object[] obj)
		{
			// Two slots. The signboard text must be a UTF-8 byte array; a missing one throws
			// rather than yielding empty.
			ClassCode = Convert.ToInt32(obj[0]);
			Signboard = Encoding.UTF8.GetString(obj[1] as byte[]);

		}

		#region override property accessor

		/// <summary>
		/// DB上のクラスコード
		/// </summary>
		public Int32 ClassCode
		{
			// Same XOR_BIT32 scramble and unscramble as the other classes.
			set { _ClassCode = (int)((UInt32)value ^ XOR_BIT32); }
			get { return (Int32)((UInt32)_ClassCode ^ XOR_BIT32); }
		}

		#endregion

	}

}
