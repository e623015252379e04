/*
 * Decodes player search results from positional object arrays. RocPlayerSearch.Parse reads five
 * elements: the class code and player id are XORed with XOR_BIT32, the last login value is XORed
 * with XOR_BIT64, and the name and online id come from UTF-8 bytes. RocPlayerSearchList reads a
 * class code and builds its RocPlayerSearch array through MsgPackHelper.ParseArrayList.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{


	public class RocPlayerSearch
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// These fields hold masked values. Getters XOR them back, so reading a field directly
		/// gives the masked number.
		/// </summary>
		private int _ClassCode;
		private int _PlayerId;
		private ulong _LastLoginDate;

		public RocPlayerSearch ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public int PlayerId {
			get { return this._PlayerId ^ (int)XOR_BIT32; }
			set { this._PlayerId = value ^ (int)XOR_BIT32; }
		}

		public string Name { get; protected set; }
		public string OnlineId { get; protected set; }

		/// <summary>
		/// This ulong is masked with XOR_BIT64; Convert.ToUInt64 in Parse rejects negative input
		/// with OverflowException.
		/// </summary>
		public ulong LastLoginDate {
			get { return this._LastLoginDate ^ XOR_BIT64; }
			set { this._LastLoginDate = value ^ XOR_BIT64; }
		}

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.PlayerId = Convert.ToInt32 (obj [1]);
			// obj[2] and obj[3] must be byte arrays, or GetString receives null and throws
			// ArgumentNullException.
			this.Name = Encoding.UTF8.GetString (obj [2] as byte[]);
			this.OnlineId = Encoding.UTF8.GetString (obj [3] as byte[]);
			this.LastLoginDate = Convert.ToUInt64 (obj [4]);
		}

	}

	public class RocPlayerSearchList
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		private int _ClassCode;

		public RocPlayerSearchList ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public RocPlayerSearch[] PlayerList { get; protected set; }

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			// obj must hold at least two elements. Each entry of the array in obj[1] becomes one
			// RocPlayerSearch through MsgPackHelper.
			this.PlayerList = MsgPackHelper.ParseArrayList<RocPlayerSearch> (obj [1] as object[]);
		}

	}

}
