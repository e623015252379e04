/*
 * Holds one mission step's outcome, decoded from a positional object array: before and after
 * values for HP, max HP, experience, level, card cap and friend cap, plus nested battle, card,
 * item, equipment and value lists. RocMissionStep.Parse reads obj[0] to obj[22] in a fixed order
 * and sends each scalar through its property setter. Each setter stores the value XORed with a
 * class mask, and each getter XORs it again to return the plain value. RocMissionValue is a
 * smaller record of the same kind whose four integers are kept unmasked.
 */
using System;


namespace ZALDENEX.Net
{


	public class RocMissionStep
		:IMsgPack
	{
		/// <summary>
		/// These are the masks XORed into the private backing fields. Because x ^ m ^ m == x, a set
		/// followed by a get returns the original value: setting NowHp to 40 stores 40 ^ XOR_BIT32,
		/// and the getter XORs again to give 40.
		/// </summary>
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// These fields hold masked values, so reading them directly gives the masked number rather
		/// than the real one; use the properties instead. A newly constructed instance has every
		/// field at zero, so each getter returns the mask itself, not 0, until Parse or a setter
		/// runs.
		/// </summary>
		private int _ClassCode;
		private int _OldHp;
		private int _NowHp;
		private ulong _HealingHpDate;
		private int _OldMaxHp;
		private int _NowMaxHp;
		private int _OldExp;
		private int _NowExp;
		private int _OldLevel;
		private int _NowLevel;
		private int _OldMaxCard;
		private int _NowMaxCard;
		private int _OldMaxFriend;
		private int _NowMaxFriend;
		private int[] _SubquestList;
		private int _AddExp;
		private int _HuntTemplateId;

		public RocMissionStep ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public int OldHp {
			get { return this._OldHp ^ (int)XOR_BIT32; }
			set { this._OldHp = value ^ (int)XOR_BIT32; }
		}

		public int NowHp {
			get { return this._NowHp ^ (int)XOR_BIT32; }
			set { this._NowHp = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// HealingHpDate is a ulong, so it uses the 64-bit mask rather than XOR_BIT32.
		/// </summary>
		public ulong HealingHpDate {
			get { return this._HealingHpDate ^ XOR_BIT64; }
			set { this._HealingHpDate = value ^ XOR_BIT64; }
		}

		public int OldMaxHp {
			get { return this._OldMaxHp ^ (int)XOR_BIT32; }
			set { this._OldMaxHp = value ^ (int)XOR_BIT32; }
		}

		public int NowMaxHp {
			get { return this._NowMaxHp ^ (int)XOR_BIT32; }
			set { this._NowMaxHp = value ^ (int)XOR_BIT32; }
		}

		public int OldExp {
			get { return this._OldExp ^ (int)XOR_BIT32; }
			set { this._OldExp = value ^ (int)XOR_BIT32; }
		}

		public int NowExp {
			get { return this._NowExp ^ (int)XOR_BIT32; }
			set { this._NowExp = value ^ (int)XOR_BIT32; }
		}

		public int OldLevel {
			get { return this._OldLevel ^ (int)XOR_BIT32; }
			set { this._OldLevel = value ^ (int)XOR_BIT32; }
		}

		public int NowLevel {
			get { return this._NowLevel ^ (int)XOR_BIT32; }
			set { this._NowLevel = value ^ (int)XOR_BIT32; }
		}

		public int OldMaxCard {
			get { return this._OldMaxCard ^ (int)XOR_BIT32; }
			set { this._OldMaxCard = value ^ (int)XOR_BIT32; }
		}

		public int NowMaxCard {
			get { return this._NowMaxCard ^ (int)XOR_BIT32; }
			set { this._NowMaxCard = value ^ (int)XOR_BIT32; }
		}

		public int OldMaxFriend {
			get { return this._OldMaxFriend ^ (int)XOR_BIT32; }
			set { this._OldMaxFriend = value ^ (int)XOR_BIT32; }
		}

		public int NowMaxFriend {
			get { return this._NowMaxFriend ^ (int)XOR_BIT32; }
			set { this._NowMaxFriend = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// These arrays are stored as given, with no masking, and only this class or a subclass can
		/// assign them, which Parse does.
		/// </summary>
		public RocMissionBattle[] Battle { get; protected set; }
		public RocCard[] CardList { get; protected set; }
		public RocValueInfo[] ItemList { get; protected set; }
		public RocEquip[] EquipList { get; protected set; }
		public RocValueInfo[] ValueList { get; protected set; }
		public RocValueInfo[] ValueOverList { get; protected set; }

		/// <summary>
		/// Every get builds a new unmasked copy, so changing the returned array leaves the stored
		/// values unchanged. A get before any set throws NullReferenceException because the backing
		/// array is still null, and a set with null throws the same way.
		/// </summary>
		public int[] SubquestList {
			get {
				var results = new int[this._SubquestList.Length];
				for (var i = 0; i < this._SubquestList.Length; i++) {
					results[i] = this._SubquestList[i] ^ (int)XOR_BIT32;
				}
				return results;
			}
			set {
				this._SubquestList = new int[value.Length];
				for (var i = 0; i < value.Length; i++) {
					this._SubquestList[i] = value[i] ^ (int)XOR_BIT32;
				}
			}
		}

		public int AddExp {
			get { return this._AddExp ^ (int)XOR_BIT32; }
			set { this._AddExp = value ^ (int)XOR_BIT32; }
		}

		public int HuntTemplateId {
			get { return this._HuntTemplateId ^ (int)XOR_BIT32; }
			set { this._HuntTemplateId = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// Elements are read by position, so obj needs at least 23 entries in this order or
		/// indexing throws IndexOutOfRangeException. Convert.ToInt32 turns a null element into 0
		/// and throws OverflowException for a number outside the int range.
		/// </summary>
		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.OldHp = Convert.ToInt32 (obj [1]);
			this.NowHp = Convert.ToInt32 (obj [2]);
			// Convert.ToUInt64 throws OverflowException for a negative number.
			this.HealingHpDate = Convert.ToUInt64 (obj [3]);
			this.OldMaxHp = Convert.ToInt32 (obj [4]);
			this.NowMaxHp = Convert.ToInt32 (obj [5]);
			this.OldExp = Convert.ToInt32 (obj [6]);
			this.NowExp = Convert.ToInt32 (obj [7]);
			this.OldLevel = Convert.ToInt32 (obj [8]);
			this.NowLevel = Convert.ToInt32 (obj [9]);
			this.OldMaxCard = Convert.ToInt32 (obj [10]);
			this.NowMaxCard = Convert.ToInt32 (obj [11]);
			this.OldMaxFriend = Convert.ToInt32 (obj [12]);
			this.NowMaxFriend = Convert.ToInt32 (obj [13]);
			// If an element is not an object array, `as` produces null, and that null is passed on
			// to MsgPackHelper unchanged.
			this.Battle = MsgPackHelper.ParseArrayList<RocMissionBattle> (obj [14] as object[]);
			this.CardList = MsgPackHelper.ParseArrayList<RocCard> (obj [15] as object[]);
			this.ItemList = MsgPackHelper.ParseArrayList<RocValueInfo> (obj [16] as object[]);
			this.EquipList = MsgPackHelper.ParseArrayList<RocEquip> (obj [17] as object[]);
			this.ValueList = MsgPackHelper.ParseArrayList<RocValueInfo> (obj [18] as object[]);
			this.ValueOverList = MsgPackHelper.ParseArrayList<RocValueInfo> (obj [19] as object[]);
			// The SubquestList setter masks each element again as it copies it, and it throws if
			// the helper returns null.
			this.SubquestList = MsgPackHelper.ParseToPrimitiveArray<int> (obj [20] as object[]);
			this.AddExp = Convert.ToInt32 (obj [21]);
			this.HuntTemplateId = Convert.ToInt32 (obj [22]);
		}

	}

	/// <summary>
	/// Uses the same positional parse, but its auto-properties keep values unmasked; obj needs at
	/// least four elements.
	/// </summary>
	public class RocMissionValue
		:IMsgPack
	{



		public RocMissionValue ()
		{

		}


		public int ClassCode { get; protected set; }
		public int MissionValuetype { get; protected set; }
		public int NewValue { get; protected set; }
		public int OldValue { get; protected set; }

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.MissionValuetype = Convert.ToInt32 (obj [1]);
			this.NewValue = Convert.ToInt32 (obj [2]);
			this.OldValue = Convert.ToInt32 (obj [3]);
		}

	}

}
