/*
 * Wraps one server hunt record (RocHunt) with its master-table row, the entry ticket found in the
 * ticket table, an optional end-time countdown and the fever gauge state, and answers screen
 * questions from them. Generate runs Init, which stores the record, looks up the master row and
 * ticket item, starts the timer and builds FeverInfo. The UpdateFrom overloads later swap in
 * fresher server results, and Dispose drops the references. The course methods read ticket rows
 * per course type, order them by priority and match them with the player's items to pick entry
 * tickets, prices and play limits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ZALDENEX.Net;

// ハント情報。
// ハントマネージャーが保持しているハント情報はこれにそろえていく。
public class HuntStageInfo {
	// 課金ハントコースの use_type
	const int HUNT_PAIDED = 8;
	/// <summary>
	/// Rows with either use_type count as a paid course in IsBilling, and
	/// GetSpecialCourseTypeInEvent casts these two values to ServerDefine as its result.
	/// </summary>
	const int HUNT_PAIDED2 = 7;

	/// <summary>
	/// Source record; most getters fall back to 0, empty or false when it is null, which is the
	/// state after Dispose.
	/// </summary>
	RocHunt m_RocHunt = null;
	/// <summary>
	/// Cleared-card IDs, replaced by every UpdateFrom overload, so after a hunt start or end result
	/// it can differ from m_RocHunt.CompleteCardIdList.
	/// </summary>
	int[] m_CapturedCardIdAry = null;
	/// <summary>
	/// Ticket item built from the first Tm_hunt_ticket row whose hunt_template_id equals HuntID;
	/// stays null when no row matches.
	/// </summary>
	ItemInfo m_Item = null;
	/// <summary>
	/// Created only by UpdateTimer for limited hunts with an end time; null means no deadline.
	/// </summary>
	TimeLimitCounter m_Timer = null;
	/// <summary>
	/// Master row looked up once in Init; UpdateFrom does not refresh it.
	/// </summary>
	Tm_hunt_list m_tmHunt = null;

	public int HuntID {
		get {
			return (m_RocHunt == null) ? 0 : (int)m_RocHunt.HuntId;
		}
	}

	public int GetCardCnt {
		get {
			return (m_CapturedCardIdAry != null) ? m_CapturedCardIdAry.Length : 0;
		}
	}

	public int[] GetCompCardList {
		get {
			return (m_RocHunt == null) ? new int[0] : m_CapturedCardIdAry;
		}
	}

	public UInt64 DatetimeStart {
		get {
			return (UInt64)((m_RocHunt == null) ? 0L : (long)m_RocHunt.DatetimeStart);
		}
	}

	public UInt64 DatetimeEnd {
		get {
			return (UInt64)((m_RocHunt == null) ? 0L : (long)m_RocHunt.DatetimeEnd);
		}
	}

	/// <summary>
	/// 期間限定かどうか
	/// </summary>
	public bool isLimited { get { return DatetimeStart != (UInt64)0; } }
	/// <summary>
	/// A hunt without a timer counts as valid, so unlimited hunts never expire here.
	/// </summary>
	public bool isValid { get { return m_Timer != null ? m_Timer.isValid : true; } }
	public TimeLimitCounter TimeLimit { get { return m_Timer; } }

	//--------------------------------------------------------
	/// <summary>
	/// Tickerをすべて取得
	/// </summary>
	public string[] TickerID
	{
		get
		{
			// Copies each ticker's Ticker string into a new array in list order; a disposed
			// instance yields an empty array.
			if( m_RocHunt == null ) return new string[0];
			string[] tickerIdAry = new string[m_RocHunt.TickerList.Length];
			for (int i = 0; i < m_RocHunt.TickerList.Length; ++i)
			{
				tickerIdAry[i] = m_RocHunt.TickerList[i].Ticker;
			}
			return tickerIdAry;
		}
	}

	/// <summary>
	/// 入場に必要なTickerアイテムを持っているかどうか
	/// </summary>
	public bool isAdmission{
		get {
			// True only when a ticket row was found for this hunt and that ItemInfo reports itself
			// valid.
			return ( m_Item != null && m_Item.isValid );
		}
	}

	/// <summary>
	/// 入場に必要なTickerアイテムの情報
	/// </summary>
	public ItemInfo AdmissionItem {
		get {
			return ( isAdmission ? m_Item : null );
		}
	}

	/// <summary>
	/// ハントに出現するカードを召喚用ムービーに設定しているかどうか
	/// </summary>
	public bool isSetMovie{
		get
		{
			// Reads m_RocHunt without a null check, so it can only be used before Dispose.
			if (m_RocHunt.IsSetMovie == 0)
				return false;
			else
				return true;
		}
	}

	/// <summary>
	/// 未解放エリアの場合、エリア解放条件となるPlayerレベル
	/// </summary>
	public int UnlockLevel {
		get {
			return m_tmHunt == null ? 0 : m_tmHunt.unlock_level;
		}
	}

	/// <summary>
	/// ハントマスタのエリアID
	/// </summary>
	public int AreaId {
		get {
			// int.MinValue marks a missing master row, so it cannot be confused with area index 0.
			return m_tmHunt == null ? int.MinValue : m_tmHunt.area_index;
		}
	}

	/// <summary>
	/// マルチチケットか
	/// </summary>
	public bool isMultiTicket {
		get {
			return m_RocHunt == null ? false : m_RocHunt.MultiticketActive > 0;
		}
	}

	/// <summary>
	/// マルチチケットの専用カードスワップイベントID
	/// </summary>
	public int MultiTicketEvId {
		get {
			// int.MinValue is returned while the multi ticket is inactive; callers check
			// isMultiTicket or this value.
			return isMultiTicket ? m_RocHunt.MultiticketCardswapId : int.MinValue;
		}
	}

	//--------------------------
	// ハントフィーバー

	// ハントフィーバー情報
	public FeverInfo Fever { get; private set; }

	// ハントフィーバー情報
	public class FeverInfo {
		Tm_huntfever_gauge_list m_fever = null;	// 現在のゲージレベル情報
		Tm_huntfever_gauge_list m_maxData = null;	// ゲージレベルの最大情報
		int m_gauge = 0;
		/// <summary>
		/// Always created, so TimeLimit is non-null even when the constructor returns early on a
		/// null record.
		/// </summary>
		TimeLimitCounter m_Timer = new TimeLimitCounter();

		/// <summary>
		/// Bit set of EffectFlg values: reqEffect when the server says the fever effect has not
		/// been shown yet, plus didEffect after DidEffect.
		/// </summary>
		short m_EffectFlg = 0;				// 演出用フラグ

		// ゲージレベル
		private enum ELevel {
			Low,
			Middle,
			High,
			Super,
			Ultimate,
			/// <summary>
			/// Fill is the top level (5); GetProgress returns 1 at or above it and the constructor
			/// reads its row as the maximum gauge.
			/// </summary>
			Fill,
		};

		// 演出フラグ
		private enum EffectFlg : short {
			reqEffect = 1 << 0 ,
			didEffect = 1 << 1 ,
		}

		/// <summary>
		/// A null record returns early, leaving m_fever and m_maxData null so isValid, Level,
		/// isFill, isEffect and progress all report empty values.
		/// </summary>
		FeverInfo( RocHunt ro ) {
			if( ro == null ) return;

			m_gauge = ro.HuntfeverGauge;
			m_fever = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntFeverGauge(m_gauge);
			m_maxData = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntFeverGauge_fromLevel((int)ELevel.Fill);
			if( ro.HuntfeverEffectShowed == 0 ) {
				m_EffectFlg = (int)EffectFlg.reqEffect;
			}
			// Timer end comes from the server's fever end time, and isValid depends on it.
			m_Timer.UpdateJST( ro.HuntfeverEndDatetime );

		}

		public bool isValid {
			get {
				// Both master rows must exist before the timer is consulted.
				if( m_fever == null || m_maxData == null ) return false;
				return m_Timer.isValid;
			}
		}

		public TimeLimitCounter TimeLimit {
			get {
				return m_Timer;
			}
		}

		// フィーバーゲージが最大値かどうか
		public bool isFill {
			get {
				// Full when the current row's gauge equals the Fill row's gauge.
				return (isValid ? (m_fever.gauge == m_maxData.gauge ) :false );
			}
		}

		// 現在のフィーバーレベル
		public int Level { get { return (isValid ? (int)m_fever.level : 0 ); } }

		// サーバー側からフィーバーイベントが発生した際に立つ
		public bool isEffect {
			get {
				// IsEffectFlg compares the whole flag word, so this is true only while reqEffect
				// is set and didEffect is not.
				return (isValid ? IsEffectFlg( EffectFlg.reqEffect ) : false );
			}
		}

		/// <summary>
		/// FeverInfo作成
		/// </summary>
		/// <returns>The generate.</returns>
		/// <param name="ro">Ro.</param>
		public static FeverInfo Generate( RocHunt ro ) {
			return new FeverInfo( ro );
		}

		public bool IsEffectComplete() {
			// True only for flag word 3; if reqEffect was never set, DidEffect leaves the word at
			// 2 and this stays false.
			return IsEffectFlg( EffectFlg.reqEffect , EffectFlg.didEffect );
		}

		public void DidEffect()
		{
			m_EffectFlg |= (int)EffectFlg.didEffect;
		}

		bool IsEffectFlg( params EffectFlg[] flags ) {
			short f = 0;
			foreach( EffectFlg flag in flags ) {
				f = (short)(f | (short)flag);
			}
			// Exact equality with the OR of the given flags, not a subset test. Example: word 1
			// matches (reqEffect); after DidEffect the word is 3 and only (reqEffect, didEffect)
			// matches.
			return m_EffectFlg == f;
		}

		/// <summary>
		/// フィーバーゲージの進捗度を取得
		/// 最大レベルの場合は1.0fを返す
		/// </summary>
		public float GetProgress() {
			if( !isValid ) { return 0f; }
			return GetProgress( m_gauge );
		}

		/// <summary>
		/// Evaluates any gauge value, such as one being animated, writing its master level and
		/// whether it equals the Fill gauge into the ref arguments; when invalid it returns 0 and
		/// leaves them untouched.
		/// </summary>
		public float GetProgressDirectlyWithLevel(int gauge_temp, ref int level, ref bool isFill) {
			if (!isValid) {
				return 0f;
			}

			level = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntFeverGauge(gauge_temp).level;
			isFill = (isValid ? (gauge_temp == m_maxData.gauge) : false);

			return GetProgress( gauge_temp );
		}

		public float GetProgressDirectly(int gauge_temp) {
			if (!isValid) {
				return 0f;
			}

			return GetProgress(gauge_temp);
		}

		/// <summary>
		/// Each level takes a 0.2 band: 0.2 × level plus 0.2 × the fraction from this row's gauge
		/// to the next level's gauge. Example: level 2 row at gauge 100, level 3 at 200, gauge 150
		/// gives 0.4 + 0.2 × 0.5 = 0.5.
		/// </summary>
		public static float GetProgress( int gauge ) {
			Tm_huntfever_gauge_list data = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntFeverGauge(gauge);

			// An unknown gauge gives 0; Fill level and above give 1.
			if( data == null ) { return 0f; }
			if( data.level >= (int)ELevel.Fill ) { return 1f; }

			Tm_huntfever_gauge_list nextLvData =
				ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntFeverGauge_fromLevel(data.level + 1);
			float baseParam = 0.2f * data.level;
			float ratio = (float)(gauge - data.gauge) / (float)(nextLvData.gauge - data.gauge);

			return baseParam + 0.2f * ratio;
		}
	}

	/// <summary>
	/// ハント情報作成
	/// </summary>
	/// <returns>The generate.</returns>
	/// <param name="rocHunt">Roc hunt.</param>
	public static HuntStageInfo Generate( RocHunt rocHunt ) {
		return new HuntStageInfo( rocHunt );
	}
	/// <summary>
	/// Builds one HuntStageInfo per record, in input order.
	/// </summary>
	public static HuntStageInfo[] Generate(RocHunt[] rocHunt) {
		List<HuntStageInfo> huntInfos = new List<HuntStageInfo>();
		foreach(RocHunt hunt in rocHunt) {
			huntInfos.Add(Generate(hunt));
		}
		return huntInfos.ToArray();
	}

	HuntStageInfo( RocHunt rocHunt ) {
		Init( rocHunt );
	}

	/// <summary>
	/// Re-runs Init on the same record, so the copy repeats the master, ticket and fever lookups
	/// and gets its own timer and FeverInfo.
	/// </summary>
	public HuntStageInfo Clone()
	{
		return new HuntStageInfo( m_RocHunt );
	}
	
	//クライアント単独でアンロック判定が必要かもしれないのでメソッドで提供
	public bool IsUnlock()
	{
		if( m_tmHunt == null )
			return false;
		
		// No master row means locked; otherwise the player's level is compared with the row's
		// unlock level.
		return (GameMng.Inst.PlayerInfo.Level >= UnlockLevel);
	}
	
	#region 初期化とか開放とか
	void UpdateTimer() {
		// Only limited hunts (nonzero start) with a nonzero end get a countdown; being UInt64,
		// DatetimeEnd <= 0 means exactly 0.
		if( !( isLimited ) || DatetimeEnd <= 0 ) {
			return;
		}

		// The timer is reused across UpdateFrom calls rather than recreated.
		if( m_Timer == null ) {
			m_Timer = new TimeLimitCounter();
		}
		m_Timer.UpdateJST( DatetimeEnd );
	}

	void Init( RocHunt rocHunt ) {
		m_RocHunt = rocHunt;
		// rocHunt must be non-null; it is dereferenced directly.
		m_CapturedCardIdAry = m_RocHunt.CompleteCardIdList;
		// HuntID reads the record stored just above, so this lookup must follow that assignment.
		m_tmHunt = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(HuntID);

		UpdateTimer();

		Tm_hunt_ticket huntData = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_hunt_ticket>();
		// Without the ticket table this returns before Fever is assigned, leaving Fever null until
		// UpdateFrom(RocHunt) builds it.
		if( huntData == null ) { return; }
		foreach( Tm_hunt_ticket_list list in huntData.items ) {
			if( HuntID == list.hunt_template_id ) {
				m_Item = new ItemInfo( list );
				break;
			}
		}

		Fever = FeverInfo.Generate( m_RocHunt );
	}

	/// <summary>
	/// m_tmHunt and Fever are left as they are.
	/// </summary>
	public void Dispose() {
		m_CapturedCardIdAry = null;
		m_Item = null;
		m_RocHunt = null;
		m_Timer = null;
	}

	#endregion

	/// <summary>
	/// ハント情報を返し値のRocHuntで更新する
	/// </summary>
	/// <param name="rocHunt">Roc hunt.</param>
	public void UpdateFrom(RocHunt rocHunt) {
		// Records for another hunt are ignored; m_RocHunt must still be set, so this cannot follow
		// Dispose.
		if (m_RocHunt.HuntId != rocHunt.HuntId) {
			return;
		}

		// Master row and ticket item are not looked up again; only the record, cleared cards,
		// timer and fever change.
		m_RocHunt = rocHunt;
		m_CapturedCardIdAry = m_RocHunt.CompleteCardIdList;
		UpdateTimer();
		Fever = FeverInfo.Generate( m_RocHunt );
	}
	public void UpdateFrom(RocHuntEnd rocHuntEnd) {
		if (rocHuntEnd != null) {
			m_CapturedCardIdAry = rocHuntEnd.CompleteCardIdList;

			// When HuntfeverStatus is 2 and a fever start entry exists, only the existing fever
			// timer's end moves to the first entry's EndDatetime; Fever is not rebuilt.
			if (rocHuntEnd.HuntfeverStatus == 2 && Fever != null && rocHuntEnd.RocHuntfeverStartList.Length > 0) {
				Fever.TimeLimit.EndTime = rocHuntEnd.RocHuntfeverStartList[0].EndDatetime;
			}
		}
	}
	public void UpdateFrom(RocHuntStart rocHuntStart) {
		if (rocHuntStart != null) {
			m_CapturedCardIdAry = rocHuntStart.CompleteCardIdList;
		}
	}

	/// <summary>
	/// 指定ステージのハントかどうか
	/// </summary>
	public bool IsMatchStage( int stage ) {
		// Takes the low 16 bits of HuntID, writes them in hex and parses that text as decimal.
		// Example: 0x10023 → 0x0023 → "23" → 23. A low half containing a–f makes Int32.Parse throw
		// FormatException.
		return ( System.Int32.Parse( ( HuntID & 0xFFFF ).ToString( "x" ) ) == stage );
	}

	/// <summary>
	/// ハントIDからステージ番号に変換
	/// </summary>
	/// <returns>The mast to stage.</returns>
	/// <param name="huntTemplateId">Hunt template identifier.</param>
	public static int HuntTemplateId2Stage( int huntTemplateId ) {
		// Same hex-text-to-decimal conversion as IsMatchStage, for any ID.
		return System.Int32.Parse( ( huntTemplateId & 0xFFFF ).ToString( "x" ) );
	}

	/// <summary>
	/// ハント出現レアカードを返却する
	/// </summary>
	public int[] GetRareCardList() {
		// Null, not an empty array, when both lists are empty.
		if( m_RocHunt.RareCardIdList.Length == 0 && m_RocHunt.RareSpCardIdList.Length == 0 ){
			return null;
		}
		// Normal rare IDs first, then special IDs not already present. Example: [10, 20] and [20,
		// 30] give [10, 20, 30]; duplicates inside the first list are kept.
		List<int> ids = new List<int>( m_RocHunt.RareCardIdList );
		for( int i = 0; i < m_RocHunt.RareSpCardIdList.Length; ++i ) {
			if( ids.IndexOf( m_RocHunt.RareSpCardIdList[ i ] ) == -1 ) {
				ids.Add( m_RocHunt.RareSpCardIdList[ i ] );
			}
		}

		return ids.ToArray();
	}

	public List<BaseCardData> GetAppearCards() {
		ZALDENEX.Net.Tm_card_list[] tmCard = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(this);
		List<BaseCardData> cardList = new List<BaseCardData>();
		// Each card master row returned for this hunt becomes a BaseCardData, in the returned
		// order.
		foreach( ZALDENEX.Net.Tm_card_list card in tmCard ) {
			cardList.Add(new BaseCardData(card));
		}
		return cardList;
	}
	public string GetStageName(int idx) {
		ZALDENEX.Net.Tm_hunt_name data = ZALDENEXApp.SharedInstance.ParamManager.GetParam<ZALDENEX.Net.Tm_hunt_name>();
		// First name row whose hunt_template_id equals the record's HuntId; null when none
		// matches.
		foreach (ZALDENEX.Net.Tm_hunt_name_list tm in data.items) {
			if (tm.hunt_template_id == m_RocHunt.HuntId)
				return tm.name;
		}
		return null;
	}
	public int GetMaxEnemyCount(int idx) {
		if (m_tmHunt != null) {
			// Enemy count comes from the master row's zombie_count, 0 without a row.
			return m_tmHunt.zombie_count;
		}
		return 0;
	}

	/// <summary>
	/// 指定カードが新しく獲得できるカード化を判定する
	/// </summary>
	/// <returns><c>true</c>, if new card was checked, <c>false</c> otherwise.</returns>
	/// <param name="CardTemplateID">Card template I.</param>
	public bool CheckNewCard(int CardTemplateID) {

		// Until the tutorial ends or its first-hunt-complete step is done, every card is reported
		// as new.
		if (!TutorialMng.Inst.IsEnd && !TutorialMng.Inst.IsDone(TutorialDefine.ETutorialRivision.eHunt1Complete)) {
			// New情報をクリアしていないとき再度演出しない
			return true;
		}

		// Checks the record's CompleteCardIdList, not m_CapturedCardIdAry, so IDs set only by
		// UpdateFrom(RocHuntStart) or UpdateFrom(RocHuntEnd) are not seen here.
		for (int i = 0; i < m_RocHunt.CompleteCardIdList.Length; ++i) {
			if (CardTemplateID == m_RocHunt.CompleteCardIdList[i]) {
				return false;
			}
		}

		return true;
	}

	#region course
	/// <summary>
	/// 課金ハントコースを含んでいるかどうか
	/// </summary>
	public bool IsBilling()
	{
		Tm_hunt_ticket_list[] tickets = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketLists(HuntID);
		// No ticket rows at all counts as billing.
		if( tickets == null ) return true;

		foreach( Tm_hunt_ticket_list data in tickets )
		{
			if (data.use_type == HUNT_PAIDED ||
				data.use_type == HUNT_PAIDED2)
			{
				return true;
			}
		}
		return false;
	}
	
	Tm_hunt_ticket_list[] GetHuntTickets( ServerDefine courseType ) {
		return ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketLists( HuntID, (int)courseType );
	}
	
	/// <summary>
	/// ハント開始するには有効なコースなのかどうか
	/// </summary>
	public bool IsValidCourseType( params ServerDefine[] courseTypes ) {
		// True as soon as any given course type has at least one ticket row; no arguments give
		// false.
		foreach( ServerDefine theCourseType in courseTypes )
		{
			Tm_hunt_ticket_list[] tickets = GetHuntTickets( theCourseType );
			if ( tickets.Length > 0 )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// そのコースの中で必要な入場アイテムを持ってるか見てアイテムを返す
	/// 所持していない場合は優先度が最も高いものを返す
	/// </summary>
	/// <returns>The hunt ticket.</returns>
	/// <param name="courseType">Course type.</param>
	public Tm_hunt_ticket_list GetHuntTicket( ServerDefine courseType ) {
		// Walks tickets from highest priority and returns the first the player owns; with none
		// owned the top-priority row is returned, and null only when the course has no rows.
		List<Tm_hunt_ticket_list> sortedList = GetHuntTickets_SortedHighPriority(courseType);

		ItemInfo item = null;
		foreach( Tm_hunt_ticket_list data in sortedList ) {
			item = GameMng.Inst.PlayerInfo.Value.Item.FindItem( data.ticket_template_id );
			if ( item == null ) {
				continue;
			}
			return data;
		}

		return ( sortedList.Count > 0 ? sortedList[ 0 ] : null );
	}

	/// <summary>
	/// 	指定したコースタイプで入場する際に見積もられる入場アイテムのIndex
	/// 
	/// 	入場アイテムを見積もる
	/// 	・決められた入場アイテム一覧から優先度の高い順に探し出す
	/// 	・所持しているアイテムがあればそのIndexを返す
	/// 	・所持していない場合は0を返す
	/// </summary>
	/// <param name="courseType">Course type.</param>
	public int GetAddmissionItemIndex( ServerDefine courseType ) {
		// Only NODLG_BOOT and ITEM_TYPE_GEM_ABI estimate an owned ticket; every other course type
		// gives 0.
		switch( courseType ) {
		case ServerDefine.NODLG_BOOT:
		case ServerDefine.ITEM_TYPE_GEM_ABI:
			break;
		default:
			return 0;
		}

		Tm_hunt_ticket_list item = GetHuntTicket( courseType );
		if( item == null ) {
			return 0;
		}

		ItemInfo haveTicket = GameMng.Inst.PlayerInfo.Value.Item.FindItem( item.ticket_template_id );

		// 0 when GetHuntTicket fell back to a row the player does not own.
		return ( haveTicket != null ? haveTicket.ItemIndex : 0 );
	}


	List<Tm_hunt_ticket_list> GetHuntTickets_SortedHighPriority( ServerDefine courseType ) {
		List<Tm_hunt_ticket_list> sortedList = new List<Tm_hunt_ticket_list>();
		Tm_hunt_ticket_list[] ary = GetHuntTickets( courseType );
		if( ary == null ) { return sortedList; }

		sortedList.AddRange( ary );
		// Priority descending, then ticket_template_id ascending; rows with the same ticket ID
		// compare equal. Example: (id 5, p 1), (id 3, p 2), (id 4, p 2) sort as 3, 4, 5.
		sortedList.Sort( delegate ( Tm_hunt_ticket_list left, Tm_hunt_ticket_list right ) {
			if( left.ticket_template_id == right.ticket_template_id ) {
				return 0;
			}

			if( left.priority != right.priority ) {
				return ( left.priority > right.priority ? -1 : 1 );
			}

			// 優先度が同じ場合はIDの昇順
			return ( left.ticket_template_id < right.ticket_template_id ? -1 : 1 );
		} );

		return sortedList;
	}

	/// <summary>
	/// 指定のコース開始値段
	/// </summary>
	/// <returns>The price.</returns>
	/// <param name="courseType">Course type.</param>
	public int GetPrice(ServerDefine courseType) {

		// ACCOUNT_STATUS_TRANSFER reads coin shop row 0, the event ticket course reads the row
		// keyed by its chosen ticket's template ID, and everything else, including an event course
		// with no ticket, falls through to row 1.
		switch (courseType) {
		case ServerDefine.ACCOUNT_STATUS_TRANSFER:
			return ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList(0).coin;
		case ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:// デッドマンコインイベント
			Tm_hunt_ticket_list ticket = GetHuntTicket(ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET);
			if (ticket != null) {
				return ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList(ticket.ticket_template_id).coin;
			}
			break;
		}
		return ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList(1).coin;
	}

	public ServerDefine GetSpecialCourseTypeInEvent( int deadmansCoinNum ) {

		Tm_hunt_ticket_list courseTicket = GetHuntTicket( ServerDefine.ITEM_TYPE_GEM_ABI );
		Tm_hunt_ticket_list eventTicket = GetHuntTicket( ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET );
		// If only one of the two courses has a ticket, that course is returned; with neither,
		// PLAYER_INVALID_ID.
		if( ( courseTicket == null ) || ( eventTicket == null ) ) {
			if( courseTicket != null ) {
				return ServerDefine.ITEM_TYPE_GEM_ABI;
			}
			else if( eventTicket != null ) {
				return ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET;
			}
			else {
				return ServerDefine.PLAYER_INVALID_ID;
			}
		}

		// The course is affordable when the player holds at least the ticket's count; the event
		// when deadmansCoinNum reaches the coin price of the event ticket's shop row.
		int courseIniNum = GameMng.Inst.PlayerInfo.Value.Item.GetCnt( courseTicket.ticket_template_id );

		bool isCourseIni = ( courseIniNum >= courseTicket.count );
		int eventIni = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList( eventTicket.ticket_template_id ).coin;
		bool isEventIni = ( deadmansCoinNum >= eventIni );

		// When the event ticket's priority is not higher, coins are not checked and the result is
		// HUNT_PAIDED2 or HUNT_PAIDED cast to ServerDefine, chosen by whether course items
		// suffice.
		if( eventTicket.priority <= courseTicket.priority ) {
			return (ServerDefine)( isCourseIni ? HUNT_PAIDED2 : HUNT_PAIDED );
		}

		// The higher-priority event wins only if the coins suffice; otherwise the same course
		// choice applies.
		if( isEventIni ) {
			return ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET;
		}
		
		return (ServerDefine)( isCourseIni ? HUNT_PAIDED2 : HUNT_PAIDED );
	}
	#endregion

	/// <summary>
	/// ハント情報を更新する
	/// </summary>
	/// <returns><c>true</c>, if self was updated, <c>false</c> otherwise.</returns>
	public bool UpdateSelf() {
		// Copies the record of the instance registered under this HuntID through
		// UpdateFrom(RocHunt); false when none is registered.
		HuntStageInfo huntinfo = GameMng.Inst.HuntInfo.FindHuntStageInfo(HuntID);
		if (huntinfo == null) {
			return false;
		}
		UpdateFrom(huntinfo.m_RocHunt);
		return true;
	}

	/// <summary>
	///  コースタイプからコースの配列用のインデックスをもらう
	/// </summary> 
	/// <returns> インデックス値。見つからないとき-1</returns>
	/// <param name="theCourseType">Course type.</param>
	public int GetCourseIndexFromCourseType( ServerDefine theCourseType ){
		// The index is the course field of the ticket GetHuntTicket picks; -1 when the course has
		// no ticket rows.
		Tm_hunt_ticket_list ticket = GetHuntTicket( theCourseType );
		if( ticket == null )
			return -1;
		else
			return ticket.course;
	}
	
	/// <summary>
	/// 最大回数取得 ( 指定したコース配列index  ) 
	/// </summary>
	/// <returns>The play max.</returns>
	/// <param name="theCourse">Course index.</param>
	public int GetPlayMax( int theCourse ){
		if( m_RocHunt == null )
			return 0;
		// theCourse indexes PlayLimitList directly, so callers keep it in range.
		return m_RocHunt.PlayLimitList[theCourse].PlayMax;
	}
	/// <summary>
	/// 最大回数取得
	/// </summary>
	/// <returns>The play max.</returns>
	/// <param name="theCourseType">Course type.</param>
	public int GetPlayMax( ServerDefine theCourseType ){
		int index = GetCourseIndexFromCourseType( theCourseType );
		// A course type without tickets reports 0.
		if( index < 0 )
			return 0;
		return GetPlayMax( index );
	}

	
	/// <summary>
	/// 回数取得 ( 指定したコース配列index  ) 
	/// </summary>
	/// <returns>The play count.</returns>
	/// <param name="theCourse">Course index.</param>
	public int GetPlayCount( int theCourse ){
		if( m_RocHunt == null )
			return 0;
		return m_RocHunt.PlayLimitList[theCourse].PlayCount;
	}
	/// <summary>
	/// 回数取得
	/// </summary>
	/// <returns>The play count.</returns>
	/// <param name="theCourseType">Course type.</param>
	public int GetPlayCount( ServerDefine theCourseType ){
		int index = GetCourseIndexFromCourseType( theCourseType );
		if( index < 0 )
			return 0;
		return GetPlayCount( index );
	}


	/// <summary>
	/// コース回数制限OKかどうか
	/// </summary>
	public bool IsPlayCountOK( ServerDefine theCourseType ) {
		int index = GetCourseIndexFromCourseType( theCourseType );
		// Course types without a ticket row have no limit.
		if( index < 0 ) return true;

		int m = GetPlayMax( index );
		// A maximum of 0 or less means unlimited.
		if ( m <= 0 ) return true;

		int c = GetPlayCount( index );
		// Example: max 3 allows play at counts 0, 1 and 2 and refuses at 3.
		return ( c < m );
	}
}
