/*
 * Decodes another player's public profile, and a list of such profiles, from positional object
 * arrays. RocOtherPlayer.Parse reads eight elements: integer fields go through setters that XOR
 * them with XOR_BIT32, and the name and online id are decoded from UTF-8 bytes. RocOtherPlayerList
 * reads a class code and then builds its RocOtherPlayer array through
 * MsgPackHelper.ParseArrayList.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{


	public class RocOtherPlayer
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// These fields hold masked values, and their getters XOR them back. On a new instance each
		/// getter returns the mask rather than 0.
		/// </summary>
		private int _ClassCode;
		private int _PlayerId;
		private int _PlayerIcon;
		private int _Level;
		private int _NowFriend;
		private int _ChatDisabled;

		public RocOtherPlayer ()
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

		/// <summary>
		/// PlayerName and OnlineId are stored unmasked.
		/// </summary>
		public string PlayerName { get; protected set; }

		public int PlayerIcon {
			get { return this._PlayerIcon ^ (int)XOR_BIT32; }
			set { this._PlayerIcon = value ^ (int)XOR_BIT32; }
		}

		public int Level {
			get { return this._Level ^ (int)XOR_BIT32; }
			set { this._Level = value ^ (int)XOR_BIT32; }
		}

		public int NowFriend {
			get { return this._NowFriend ^ (int)XOR_BIT32; }
			set { this._NowFriend = value ^ (int)XOR_BIT32; }
		}

		public string OnlineId { get; protected set; }

		public int ChatDisabled {
			get { return this._ChatDisabled ^ (int)XOR_BIT32; }
			set { this._ChatDisabled = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// obj needs at least eight entries. Convert.ToInt32 maps null to 0 and throws
		/// OverflowException outside the int range.
		/// </summary>
		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.PlayerId = Convert.ToInt32 (obj [1]);
			// The element must be a byte array. Otherwise `as` yields null and GetString throws
			// ArgumentNullException; the same holds for obj[6].
			this.PlayerName = Encoding.UTF8.GetString (obj [2] as byte[]);
			this.PlayerIcon = Convert.ToInt32 (obj [3]);
			this.Level = Convert.ToInt32 (obj [4]);
			this.NowFriend = Convert.ToInt32 (obj [5]);
			this.OnlineId = Encoding.UTF8.GetString (obj [6] as byte[]);
			this.ChatDisabled = Convert.ToInt32 (obj [7]);
		}

	}

	public class RocOtherPlayerList
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		private int _ClassCode;

		public RocOtherPlayerList ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public RocOtherPlayer[] OtherPlayerList { get; protected set; }

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			// `as object[]` passes null to the helper when obj[1] is not an object array.
			this.OtherPlayerList = MsgPackHelper.ParseArrayList<RocOtherPlayer> (obj [1] as object[]);
		}

	}

}
