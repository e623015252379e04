/*
 * Holds the current player's counters, flags, coin totals and signboard images, decoded from a
 * 26-element positional array. Each scalar is stored XORed with a mask and unmasked by its getter.
 * Parse only assigns values, so a caller that wants listeners to hear of an update must call
 * SendChangeEvent afterwards. A static event delivers the changed instance to every subscriber.
 * RocPlayerGrowup and RocPlayerLevelup hold plain before and after numbers, and RocPlayerHp holds
 * masked HP values.
 */
using System;


namespace ZALDENEX.Net
{


	public class RocPlayerAsync
		:IMsgPack, ISendChangeEvent
	{
		/// <summary>
		/// These are the masks used by the setters and getters below; XORing twice with the same
		/// mask restores the value.
		/// </summary>
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// The event is static, so one subscriber list is shared by every RocPlayerAsync. Each
		/// handler receives whichever instance raised the event, and handlers stay registered until
		/// they are removed.
		/// </summary>
		public static event Action<RocPlayerAsync> DidChangeEvent;

		/// <summary>
		/// These fields hold masked values. Until Parse or a setter runs, each getter returns the
		/// mask rather than 0, because the raw field is zero.
		/// </summary>
		private int _ClassCode;
		private int _PlayerId;
		private int _IsColosseumLegend;
		private int _MessageCount;
		private int _PresentCount;
		private int _FriendRequestCount;
		private int _FriendCheerPoint;
		private int _FriendCheerCount;
		private int _PurchaseMonth;
		private int _MessageOnedayCount;
		private int _PresentOnedayCount;
		private int _TradeOnedayCount;
		private int _TradeRequestCount;
		private int _TradeAnswerCount;
		private int _CanFreeHunt;
		private int _IsLoginBonus;
		private int _CampaignPlayerstate;
		private ulong _RecentLastDatetime;
		private int _ColosseumTemplateId;
		private int _CampaignTemplateId;
		private int _LastColosseumTemplateId;
		private int _ColosseumTicketPurchaseCount;
		private int _Coin;
		private int _CoinPresented;
		private int _CoinPurchased;

		public RocPlayerAsync ()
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

		public int IsColosseumLegend {
			get { return this._IsColosseumLegend ^ (int)XOR_BIT32; }
			set { this._IsColosseumLegend = value ^ (int)XOR_BIT32; }
		}

		public int MessageCount {
			get { return this._MessageCount ^ (int)XOR_BIT32; }
			set { this._MessageCount = value ^ (int)XOR_BIT32; }
		}

		public int PresentCount {
			get { return this._PresentCount ^ (int)XOR_BIT32; }
			set { this._PresentCount = value ^ (int)XOR_BIT32; }
		}

		public int FriendRequestCount {
			get { return this._FriendRequestCount ^ (int)XOR_BIT32; }
			set { this._FriendRequestCount = value ^ (int)XOR_BIT32; }
		}

		public int FriendCheerPoint {
			get { return this._FriendCheerPoint ^ (int)XOR_BIT32; }
			set { this._FriendCheerPoint = value ^ (int)XOR_BIT32; }
		}

		public int FriendCheerCount {
			get { return this._FriendCheerCount ^ (int)XOR_BIT32; }
			set { this._FriendCheerCount = value ^ (int)XOR_BIT32; }
		}

		public int PurchaseMonth {
			get { return this._PurchaseMonth ^ (int)XOR_BIT32; }
			set { this._PurchaseMonth = value ^ (int)XOR_BIT32; }
		}

		public int MessageOnedayCount {
			get { return this._MessageOnedayCount ^ (int)XOR_BIT32; }
			set { this._MessageOnedayCount = value ^ (int)XOR_BIT32; }
		}

		public int PresentOnedayCount {
			get { return this._PresentOnedayCount ^ (int)XOR_BIT32; }
			set { this._PresentOnedayCount = value ^ (int)XOR_BIT32; }
		}

		public int TradeOnedayCount {
			get { return this._TradeOnedayCount ^ (int)XOR_BIT32; }
			set { this._TradeOnedayCount = value ^ (int)XOR_BIT32; }
		}

		public int TradeRequestCount {
			get { return this._TradeRequestCount ^ (int)XOR_BIT32; }
			set { this._TradeRequestCount = value ^ (int)XOR_BIT32; }
		}

		public int TradeAnswerCount {
			get { return this._TradeAnswerCount ^ (int)XOR_BIT32; }
			set { this._TradeAnswerCount = value ^ (int)XOR_BIT32; }
		}

		public int CanFreeHunt {
			get { return this._CanFreeHunt ^ (int)XOR_BIT32; }
			set { this._CanFreeHunt = value ^ (int)XOR_BIT32; }
		}

		public int IsLoginBonus {
			get { return this._IsLoginBonus ^ (int)XOR_BIT32; }
			set { this._IsLoginBonus = value ^ (int)XOR_BIT32; }
		}

		public int CampaignPlayerstate {
			get { return this._CampaignPlayerstate ^ (int)XOR_BIT32; }
			set { this._CampaignPlayerstate = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// This is the only 64-bit field here, so it uses XOR_BIT64.
		/// </summary>
		public ulong RecentLastDatetime {
			get { return this._RecentLastDatetime ^ XOR_BIT64; }
			set { this._RecentLastDatetime = value ^ XOR_BIT64; }
		}

		public int ColosseumTemplateId {
			get { return this._ColosseumTemplateId ^ (int)XOR_BIT32; }
			set { this._ColosseumTemplateId = value ^ (int)XOR_BIT32; }
		}

		public int CampaignTemplateId {
			get { return this._CampaignTemplateId ^ (int)XOR_BIT32; }
			set { this._CampaignTemplateId = value ^ (int)XOR_BIT32; }
		}

		public int LastColosseumTemplateId {
			get { return this._LastColosseumTemplateId ^ (int)XOR_BIT32; }
			set { this._LastColosseumTemplateId = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// SignboardImageList is kept unmasked and can only be assigned inside the class or a
		/// subclass.
		/// </summary>
		public RocSignboardImage[] SignboardImageList { get; protected set; }

		public int ColosseumTicketPurchaseCount {
			get { return this._ColosseumTicketPurchaseCount ^ (int)XOR_BIT32; }
			set { this._ColosseumTicketPurchaseCount = value ^ (int)XOR_BIT32; }
		}

		public int Coin {
			get { return this._Coin ^ (int)XOR_BIT32; }
			set { this._Coin = value ^ (int)XOR_BIT32; }
		}

		public int CoinPresented {
			get { return this._CoinPresented ^ (int)XOR_BIT32; }
			set { this._CoinPresented = value ^ (int)XOR_BIT32; }
		}

		public int CoinPurchased {
			get { return this._CoinPurchased ^ (int)XOR_BIT32; }
			set { this._CoinPurchased = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// obj needs at least 26 entries in this order. This method does not raise DidChangeEvent.
		/// </summary>
		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.PlayerId = Convert.ToInt32 (obj [1]);
			this.IsColosseumLegend = Convert.ToInt32 (obj [2]);
			this.MessageCount = Convert.ToInt32 (obj [3]);
			this.PresentCount = Convert.ToInt32 (obj [4]);
			this.FriendRequestCount = Convert.ToInt32 (obj [5]);
			this.FriendCheerPoint = Convert.ToInt32 (obj [6]);
			this.FriendCheerCount = Convert.ToInt32 (obj [7]);
			this.PurchaseMonth = Convert.ToInt32 (obj [8]);
			this.MessageOnedayCount = Convert.ToInt32 (obj [9]);
			this.PresentOnedayCount = Convert.ToInt32 (obj [10]);
			this.TradeOnedayCount = Convert.ToInt32 (obj [11]);
			this.TradeRequestCount = Convert.ToInt32 (obj [12]);
			this.TradeAnswerCount = Convert.ToInt32 (obj [13]);
			this.CanFreeHunt = Convert.ToInt32 (obj [14]);
			this.IsLoginBonus = Convert.ToInt32 (obj [15]);
			this.CampaignPlayerstate = Convert.ToInt32 (obj [16]);
			// Convert.ToUInt64 throws OverflowException if the element holds a negative number.
			this.RecentLastDatetime = Convert.ToUInt64 (obj [17]);
			this.ColosseumTemplateId = Convert.ToInt32 (obj [18]);
			this.CampaignTemplateId = Convert.ToInt32 (obj [19]);
			this.LastColosseumTemplateId = Convert.ToInt32 (obj [20]);
			// If obj[21] is not an object array, `as` hands null to MsgPackHelper.
			this.SignboardImageList = MsgPackHelper.ParseArrayList<RocSignboardImage> (obj [21] as object[]);
			this.ColosseumTicketPurchaseCount = Convert.ToInt32 (obj [22]);
			this.Coin = Convert.ToInt32 (obj [23]);
			this.CoinPresented = Convert.ToInt32 (obj [24]);
			this.CoinPurchased = Convert.ToInt32 (obj [25]);
		}

		/// <summary>
		/// Hands this instance to every handler of the shared static event. With no subscribers,
		/// the null check skips the call and nothing happens.
		/// </summary>
		public void SendChangeEvent ()
		{
			if (RocPlayerAsync.DidChangeEvent != null) {
				RocPlayerAsync.DidChangeEvent (this);
			}
		}

		public void UpdateFrom (RocFriendInfoList ro)
		{

		}

		/// <summary>
		/// This method only raises the change event for this instance; it reads neither argument
		/// and changes no field.
		/// </summary>
		public void UpdateFrom (NetCommand cmd, RocFriendInfo ro)
		{
			this.SendChangeEvent ();
		}

	}

	/// <summary>
	/// Reads five integers by position into plain auto-properties, with no masking.
	/// </summary>
	public class RocPlayerGrowup
		:IMsgPack
	{



		public RocPlayerGrowup ()
		{

		}


		public int ClassCode { get; protected set; }
		public int NewExp { get; protected set; }
		public int OldExp { get; protected set; }
		public int NewLevel { get; protected set; }
		public int OldLevel { get; protected set; }

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.NewExp = Convert.ToInt32 (obj [1]);
			this.OldExp = Convert.ToInt32 (obj [2]);
			this.NewLevel = Convert.ToInt32 (obj [3]);
			this.OldLevel = Convert.ToInt32 (obj [4]);
		}

	}

	/// <summary>
	/// Reads four integers by position. Each one passes through a setter that stores it XORed with
	/// XOR_BIT32.
	/// </summary>
	public class RocPlayerHp
		:IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		private int _ClassCode;
		private int _NowHp;
		private int _MaxHp;
		private int _HealingHpDate;

		public RocPlayerHp ()
		{

		}

		public int ClassCode {
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public int NowHp {
			get { return this._NowHp ^ (int)XOR_BIT32; }
			set { this._NowHp = value ^ (int)XOR_BIT32; }
		}

		public int MaxHp {
			get { return this._MaxHp ^ (int)XOR_BIT32; }
			set { this._MaxHp = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// Unlike the ulong field of the same name in RocMissionStep, this HealingHpDate is an int
		/// masked with the 32-bit constant.
		/// </summary>
		public int HealingHpDate {
			get { return this._HealingHpDate ^ (int)XOR_BIT32; }
			set { this._HealingHpDate = value ^ (int)XOR_BIT32; }
		}

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.NowHp = Convert.ToInt32 (obj [1]);
			this.MaxHp = Convert.ToInt32 (obj [2]);
			// Convert.ToInt32 throws OverflowException if the element holds a value above
			// int.MaxValue.
			this.HealingHpDate = Convert.ToInt32 (obj [3]);
		}

	}

	/// <summary>
	/// Reads five integers by position into plain auto-properties, with no masking.
	/// </summary>
	public class RocPlayerLevelup
		:IMsgPack
	{



		public RocPlayerLevelup ()
		{

		}


		public int ClassCode { get; protected set; }
		public int OldLevel { get; protected set; }
		public int NowLevel { get; protected set; }
		public int OldFrame { get; protected set; }
		public int NowFrame { get; protected set; }

		public void Parse (object[] obj)
		{
			this.ClassCode = Convert.ToInt32 (obj [0]);
			this.OldLevel = Convert.ToInt32 (obj [1]);
			this.NowLevel = Convert.ToInt32 (obj [2]);
			this.OldFrame = Convert.ToInt32 (obj [3]);
			this.NowFrame = Convert.ToInt32 (obj [4]);
		}

	}

}
