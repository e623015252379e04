/*
 * Decodes news entries, and a list of them, from positional object arrays. RocNews.Parse reads
 * eight elements: six integers pass through setters that store them XORed with XOR_BIT32, and the
 * title and body are decoded from UTF-8 byte arrays. RocNewsList reads a class code, builds its
 * RocNews array through MsgPackHelper.ParseArrayList, and reads a total count as a separate value.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{


	public class RocNews
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// These fields hold masked values, and their getters undo the mask. On a new instance,
		/// before Parse runs, each getter returns the mask rather than 0.
		/// </summary>
		private int _ClassCode;
		private int _Index;
		private int _Type;
		private int _Value0;
		private int _Value1;
		private int _Value2;

		public RocNews ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public int Index {
			get { return this._Index ^ (int)XOR_BIT32; }
			set { this._Index = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// Title and Text are kept as plain strings, with no masking.
		/// </summary>
		public string Title { get; protected set; }
		public string Text { get; protected set; }

		public int Type {
			get { return this._Type ^ (int)XOR_BIT32; }
			set { this._Type = value ^ (int)XOR_BIT32; }
		}

		public int Value0 {
			get { return this._Value0 ^ (int)XOR_BIT32; }
			set { this._Value0 = value ^ (int)XOR_BIT32; }
		}

		public int Value1 {
			get { return this._Value1 ^ (int)XOR_BIT32; }
			set { this._Value1 = value ^ (int)XOR_BIT32; }
		}

		public int Value2 {
			get { return this._Value2 ^ (int)XOR_BIT32; }
			set { this._Value2 = value ^ (int)XOR_BIT32; }
		}

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.Index = Convert.ToInt32 (obj [1]);
			// obj[2] and obj[3] must be byte arrays. A null or non-array element makes
			// Encoding.UTF8.GetString throw ArgumentNullException.
			this.Title = Encoding.UTF8.GetString (obj [2] as byte[]);
			this.Text = Encoding.UTF8.GetString (obj [3] as byte[]);
			this.Type = Convert.ToInt32 (obj [4]);
			this.Value0 = Convert.ToInt32 (obj [5]);
			this.Value1 = Convert.ToInt32 (obj [6]);
			this.Value2 = Convert.ToInt32 (obj [7]);
		}

	}

	public class RocNewsList
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		private int _ClassCode;
		private int _NewsTotalCount;

		public RocNewsList ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public RocNews[] NewsList { get; protected set; }

		/// <summary>
		/// This value is read from obj[2] on its own and nothing here ties it to NewsList.Length,
		/// so the two need not match.
		/// </summary>
		public int NewsTotalCount {
			get { return this._NewsTotalCount ^ (int)XOR_BIT32; }
			set { this._NewsTotalCount = value ^ (int)XOR_BIT32; }
		}

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			// Each element of obj[1] is handed to MsgPackHelper, which builds the RocNews entries.
			this.NewsList = MsgPackHelper.ParseArrayList<RocNews> (obj [1] as object[]);
			this.NewsTotalCount = Convert.ToInt32 (obj [2]);
		}

	}

}
