/*
 * Holds the client's hunt state and turns server responses into what the hunt scene asks for. The
 * UpdateFrom overloads take the hunt list, single hunt, start, end and movie responses. The list
 * response fills the stage array that the template lookups search, and the start response supplies
 * the card queue and casino drums that GetHuntCardInfo reads one at a time. HuntStart must run
 * after the list is loaded, because it sets Stage and then resolves the template ID from that
 * Stage and the stage array. Model names, gimmick values and enemy parameters come from master
 * tables in the parameter manager, keyed by the resolved template ID.
 */
using System.Collections;
using System.Collections.Generic;
using ZALDENEX.Net;

public class HuntInfo
{
	public HuntInfo()
	{
	}

	public bool IsNotGetCard { get; set; }
	public int NewCardNum { get; set; }

	public int Stage { get; private set; }
	public int StageGimmick { get; private set; }

	public int StartHuntTempleteID { get; private set; }		// 開始したReachの中身のID(激戦区、限定どちらか)
	/// <summary>
	/// Searches the loaded stage array first and the active event list second, and returns null if
	/// neither holds StartHuntTempleteID. The stage array must already be loaded, because its
	/// Length is read without a null check.
	/// </summary>
	public HuntStageInfo StartHuntInfo
	{
		get
		{
			for (int i = 0; i < m_HuntStageInfo.Length; i++)
			{
				if (m_HuntStageInfo[i].HuntID == StartHuntTempleteID)
				{
					return m_HuntStageInfo[i];
				}
			}
			for (int i = 0; i < m_ActiveHuntEventList.Count; i++)
			{
				if (m_ActiveHuntEventList[i].HuntID == StartHuntTempleteID)
				{
					return m_ActiveHuntEventList[i];
				}
			}
			return null;
		}
	}

	private HuntStageInfo[]		   m_HuntStageInfo;			// オーブ情報
	/// <summary>
	/// Cache of enemy model names keyed by card template ID. It is filled lazily by
	/// GetHuntEnemyModelName, cleared and nulled by Dispose, and recreated by Init.
	/// </summary>
	private Dictionary<int, string> m_EnemyNameList = new Dictionary<int, string>();

	/// <summary>
	/// Last start and end responses. They stay null until the matching UpdateFrom runs, and several
	/// getters below treat null as "no hunt started/ended yet".
	/// </summary>
	private RocHuntStart m_RocHuntStart = null;
	private RocHuntEnd m_RocHuntEnd = null;

	/// <summary>
	/// Read cursors into the start response's CardList and CasinoDrumList. UpdateFrom(RocHuntStart)
	/// resets both to 0.
	/// </summary>
	private int m_HuntCardListIdx;
	private int m_HuntCasinoIdx;

	private ArrayList m_GaminHuntCardInfoList;			// ハントで獲得したカード達

	public int UrHuntMissedCount { get; private set; }
	public bool IsNormalHunt { get; private set; }

	private List<RocHuntBanner> m_HuntBannerList = new List<RocHuntBanner>();
	/// <summary>
	/// Returns the live list, so callers see the contents replaced by the next UpdateBanners call.
	/// </summary>
	public List<RocHuntBanner> Banner
	{
		get { return m_HuntBannerList; }
	}

	/// <summary>
	/// Holds clones of events whose time window contained server time when a hunt list arrived.
	/// Entries are added by UpdateFrom(RocHuntList) and removed only through
	/// deleteActiveHuntEventFromList.
	/// </summary>
	private List<HuntStageInfo> m_ActiveHuntEventList = new List<HuntStageInfo>();

	public HuntStageInfo[] ActiveHuntEventList
	{
		// List.ToArray gives a new array, so callers cannot add to or remove from the list through
		// it, although the elements are shared references.
		get { return m_ActiveHuntEventList.ToArray(); }
	}

	public int HuntEventCount
	{
		get
		{
			int ret = 0;
			if (m_ActiveHuntEventList == null)
			{
				return 0;
			}
			// Both bounds are inclusive: an event counts when DatetimeStart <= server time <=
			// DatetimeEnd.
			for (int i = 0; i < m_ActiveHuntEventList.Count; i++)
			{
				if (m_ActiveHuntEventList[i].DatetimeStart <= ZALDENEXNetManager.SharedInstance.ServerTime &&
					m_ActiveHuntEventList[i].DatetimeEnd >= ZALDENEXNetManager.SharedInstance.ServerTime)
				{
					ret++;
				}
			}
			return ret;
		}
	}

	public string MovieURL { get; private set; }

	public bool IsURinFirstThree
	{
		get
		{
			// True only for a target card count of 1 to 3. A count of 0 is excluded, so for
			// example 2 gives true, while 0 or 4 gives false.
			if (m_RocHuntStart != null && m_RocHuntStart.HuntfeverTargetCardCount <= 3 && m_RocHuntStart.HuntfeverTargetCardCount != 0)
			{
				return true;
			}
			return false;
		}
	}

	public int HuntEndHuntfeverGaugeBefore
	{
		get
		{
			// Returns -1 before any end response has been stored; the two getters below follow the
			// same rule.
			if (m_RocHuntEnd != null)
			{
				return m_RocHuntEnd.HuntfeverGaugeBefore;
			}
			return -1;
		}
	}

	public int HuntEndHuntfeverGaugeAfter
	{
		get
		{
			if (m_RocHuntEnd != null)
			{
				return m_RocHuntEnd.HuntfeverGaugeAfter;
			}
			return -1;
		}
	}

	public int HuntEndHuntfeverStatus
	{
		get
		{
			if (m_RocHuntEnd != null)
			{
				return m_RocHuntEnd.HuntfeverStatus;
			}
			return -1;
		}
	}

	public void Init()
	{
		// Always starts a fresh empty gained-card list, whereas the name cache is only recreated
		// if Dispose nulled it.
		m_GaminHuntCardInfoList = new ArrayList();
		if (m_EnemyNameList == null)
		{
			m_EnemyNameList = new Dictionary<int, string>();
		}
		IsNotGetCard = false;
		NewCardNum = 0;
		IsNormalHunt = true;
	}

	public void HuntStart(int huntTemplateId)
	{
		StartHuntTempleteID = huntTemplateId;
		// Stage must be assigned before GetStageGimmick runs, because that call resolves the
		// template ID through Stage via GetHuntTemplateId.
		Stage = HuntStageInfo.HuntTemplateId2Stage(huntTemplateId);
		StageGimmick = GetStageGimmick();
	}

	public void Dispose()
	{
		if (m_HuntStageInfo != null)
		{
			for (int i = 0; i < m_HuntStageInfo.Length; ++i)
			{
				m_HuntStageInfo[i].Dispose();
				m_HuntStageInfo[i] = null;
			}
			m_HuntStageInfo = null;
		}

		m_RocHuntStart = null;
		m_RocHuntEnd= null;

		// The active event list and banner list are left untouched here.
		if (m_GaminHuntCardInfoList != null)
		{
			m_GaminHuntCardInfoList.Clear();
			m_GaminHuntCardInfoList = null;
		}

		if (m_EnemyNameList != null)
		{
			m_EnemyNameList.Clear();
			m_EnemyNameList = null;
		}
	}

	[System.Obsolete("Obsolete in ver.1.9.2. use the SetCourse(ServerDefine)")]
	public void SetCourse(int cource)
	{
		IsNormalHunt = cource == 0;
	}

	public void SetCourse(ZALDENEX.Net.ServerDefine courseType)
	{
		// The five listed values set IsNormalHunt to false, and any other value sets it to true.
		switch(courseType){
			case ServerDefine.ACCOUNT_STATUS_DENIED:
			case ServerDefine.ACCOUNT_STATUS_TRANSFER:

			case ServerDefine.DLG_MAINTENANCE:
			case ServerDefine.ITEM_TYPE_GEM_ABI:
			case ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
				IsNormalHunt = false;
				break;
			default:
				IsNormalHunt = true;
				break;
		}

	}

	public int GetHuntStageNum()
	{
		if (m_HuntStageInfo != null)
		{
			return m_HuntStageInfo.Length;
		}
		return 0;
	}

	public HuntStageInfo GetHuntStageInfo()
	{
		int templateId = GetHuntTemplateId();
		return FindHuntStageInfo(templateId);
	}

	public HuntStageInfo FindHuntStageInfo(int huntTemplateId)
	{
		if (m_HuntStageInfo == null)
		{
			return null;
		}

		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.HuntID == huntTemplateId)
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Always returns a new list: empty when no stage array is loaded, otherwise the isValid
	/// entries in array order.
	/// </summary>
	public List<HuntStageInfo> GetValidFieldInfo()
	{
		if (m_HuntStageInfo == null)
		{
			return new List<HuntStageInfo>();
		}
		List<HuntStageInfo> list = new List<HuntStageInfo>();

		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.isValid)
			{
				list.Add(info);
			}
		}

		return list;
	}

	public string GetHuntMapModelName()
	{
		int templateId = GetHuntTemplateId();
		Tm_hunt_list tmParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(templateId);
		// Pads the map asset ID to three digits, for example 12 gives "Hunt012".
		return "Hunt" + tmParam.map_asset_id.ToString("000");
	}

	public string GetHuntEnemyModelName(int cardTempleteID)
	{
		// The key is the card template ID only, so the first name computed for a card is reused
		// until Dispose clears the dictionary, even if the current hunt template changes.
		if (m_EnemyNameList.ContainsKey(cardTempleteID))
		{
			return m_EnemyNameList[cardTempleteID];
		}

		string name = GetModelFileName(cardTempleteID, GetHuntTemplateId());
		m_EnemyNameList.Add(cardTempleteID, name);
		return name;
	}

	public static string GetModelFileName(int cardTempID, int huntTempID)
	{
		Tm_card_list tmParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(cardTempID, true);
		// Builds the base name from the card's silhouette with two digits, for example silhouette
		// 7 gives "en07".
		string name = "en" + tmParam.silhouette.ToString("00");

		// tutorial
		if( TutorialMng.Inst.IsEnd == false)
		{
			return name;
		}
		// A card-level extend ID of 0 or more takes precedence, for example "en07_2". Only when it
		// is negative is the per-hunt silhouette table consulted.
		if ( tmParam.silhouette_extend_id >= 0 ) {
			return name + "_" +  tmParam.silhouette_extend_id.ToString();
		}

		// have extend id?
		Tm_hunt_silhouette_param_list param = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntSilhouetteParamList( huntTempID, tmParam.silhouette );
		if ( param != null && param.extend_silhouette >= 0 ) {
			return name + "_" + param.extend_silhouette.ToString();
		}

		// normal silhouette
		return name;
	}

	public string[] GetHuntEnemyModelList()
	{
		ArrayList modelName = new ArrayList();
		// With no start response, the player's own cards are used. GetTutorialHuntCardInfo serves
		// this case.
		if( m_RocHuntStart == null )
		{
			for( int i=0; i<GameMng.Inst.PlayerInfo.Card.Num; ++i )
			{
				var info = GetTutorialHuntCardInfo( i );
				string name = GetHuntEnemyModelName( info.CardTemplateID );
				// Drops duplicate names while keeping first-seen order. ArrayList.IndexOf is a
				// linear search.
				if( modelName.IndexOf( name ) >= 0 ) {
					continue;
				}
				modelName.Add( name );
			}
		}
		else
		{
			for (int i = 0; i < m_RocHuntStart.CardList.Length; i++)
			{
				string name = GetHuntEnemyModelName(m_RocHuntStart.CardList[i].CardTemplateId);
				if (modelName.IndexOf(name) >= 0)
				{
					continue;
				}

				modelName.Add(name);
			}
		}
		return modelName.ToArray(typeof(string)) as string[];
	}

	/// <summary>
	/// Acts as a queue over the start response: each call returns the next card and advances the
	/// cursor, and returns null once all cards have been read. UpdateFrom(RocHuntStart) must have
	/// run first.
	/// </summary>
	public HuntCardInfo GetHuntCardInfo()
	{
		int idx = m_HuntCardListIdx;
		// Captures the casino index before any increment, so the returned info carries the index
		// of the drum it was given.
		int idxCasino = m_HuntCasinoIdx;
		if (m_HuntCardListIdx >= m_RocHuntStart.CardList.Length)
		{
			return null;		// 配列の終わり
		}
		m_HuntCardListIdx++;
		ZALDENEX.Net.RocHuntCard card = m_RocHuntStart.CardList[idx];

		ZALDENEX.Net.RocCasinoDrum drum = null;
		// A drum is consumed only for a card with Medaled == 1 while drums exist. For example,
		// cards with Medaled values 0, 1, 1 take drums 0 and 1 for the second and third cards.
		if (card.Medaled == 1 && m_RocHuntStart.CasinoDrumList.Length > 0)
		{
			drum = m_RocHuntStart.CasinoDrumList[m_HuntCasinoIdx++];
		}

		return new HuntCardInfo(ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(card.CardTemplateId, true), card, idxCasino, drum);
	}

	/// <summary>
	/// idxを一つ戻す
	/// </summary>
	public void DecrimentHuntCardListIdx()
	{
		// Only the card cursor moves back; the casino-drum cursor is not rewound.
		m_HuntCardListIdx--;
	}

	public HuntCardInfo GetTutorialHuntCardInfo(int idx)
	{
		CardInfo baseInfo = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(idx);
		return new HuntCardInfo(ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(baseInfo.BaseCard.TemplateID, true), baseInfo);
	}

	public void HoldGainHuntCardInfoList(ArrayList gainHuntCardInfoList)
	{
		// Stores the caller's list by reference, and GetGainHuntCardInfoList returns that same
		// object.
		m_GaminHuntCardInfoList = gainHuntCardInfoList;
	}

	public ArrayList GetGainHuntCardInfoList()
	{
		return m_GaminHuntCardInfoList;
	}

	public void UpdateFrom(RocHuntList rocHuntList)
	{
		if (rocHuntList == null)
		{
			return;
		}

		// Either null returns before anything changes, including UrHuntMissedCount and the
		// banners.
		if (rocHuntList.HuntList == null)
		{
			return;
		}

		UrHuntMissedCount = rocHuntList.UrHuntMissedCount;
		m_HuntStageInfo = HuntStageInfo.Generate(rocHuntList.HuntList);

		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.DatetimeStart <= ZALDENEXNetManager.SharedInstance.ServerTime &&
				info.DatetimeEnd >= ZALDENEXNetManager.SharedInstance.ServerTime)
			{
				int i = 0;
				// Looks for an existing entry with the same HuntID, and a clone is appended only
				// when the loop ran to the end without finding one. This keeps repeated list
				// responses from adding duplicates.
				for (; i < m_ActiveHuntEventList.Count; i++)
				{
					if (m_ActiveHuntEventList[i].HuntID == info.HuntID)
					{
						break;
					}
				}
				if (i == m_ActiveHuntEventList.Count)
				{
					m_ActiveHuntEventList.Add(info.Clone());
				}
			}
		}

		UpdateBanners(rocHuntList.HuntBannerList);
		UIHuntLogModel.UpdateFrom(rocHuntList.HuntHuntlogList);
	}

	public void UpdateFrom(RocHunt rocHunt)
	{
		if (rocHunt == null)
		{
			return;
		}

		if (m_HuntStageInfo == null)
		{
			return;
		}

		// Updates only the first stage entry whose HuntID matches; a response with no matching
		// entry is ignored.
		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.HuntID == rocHunt.HuntId)
			{
				info.UpdateFrom(rocHunt);
				break;
			}
		}
	}

	public void UpdateFrom(RocHuntStart rocHuntStart)
	{
		if (rocHuntStart == null)
		{
			return;
		}

		m_RocHuntStart = rocHuntStart;

		// Rewinding both cursors makes GetHuntCardInfo read the new card list from its start.
		m_HuntCardListIdx = 0;
		m_HuntCasinoIdx = 0;
		int templateId = GetHuntTemplateId();
		// Iterates without a null check, so the hunt list must already have been received.
		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.HuntID == templateId)
			{
				info.UpdateFrom(m_RocHuntStart);
			}
		}
	}

	public void UpdateFrom(RocHuntEnd rocHuntEnd)
	{
		if (rocHuntEnd == null)
		{
			return;
		}

		m_RocHuntEnd = rocHuntEnd;
		// ハント成功
		UrHuntMissedCount = m_RocHuntEnd.UrHuntMissedCount;
		// Course 0 marks a normal hunt, and any other value marks a non-normal one.
		IsNormalHunt = m_RocHuntEnd.Course == 0;

		// 変更された装備情報の更新
		if (m_RocHuntEnd.EquipList != null)
		{
			for (int i = 0; i < m_RocHuntEnd.EquipList.Length; i++)
			{
				GameMng.Inst.PlayerInfo.Equip.UpdateFrom(m_RocHuntEnd.EquipList[i]);
			}
		}

		if (m_RocHuntEnd.CardList != null && m_RocHuntEnd.CardList.Length > 0)
		{
			GameMng.Inst.PlayerInfo.Card.UpdateFrom(m_RocHuntEnd);
		}

		if (m_HuntStageInfo == null)
		{
			return;
		}

		int templateId = GetHuntTemplateId();
		// Unlike UpdateFrom(RocHunt), this loop does not stop at the first match, so every stage
		// entry with the template ID receives the end response.
		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.HuntID == templateId)
			{
				info.UpdateFrom(m_RocHuntEnd);
			}
		}
	}

	public void UpdateFrom(RocMoviePlay rocMoviePlay)
	{
		if (rocMoviePlay == null)
		{
			return;
		}

		MovieURL = rocMoviePlay.MovieUrl;
	}

	private void UpdateBanners(ZALDENEX.Net.RocHuntBanner[] banners)
	{
		m_HuntBannerList.Clear();
		foreach (ZALDENEX.Net.RocHuntBanner banner in banners)
		{
			m_HuntBannerList.Add(banner);
		}
	}

	public int GetAddCardNum()
	{
		if (m_RocHuntEnd != null)
		{
			// The count is the length of the end response's card list, or 0 before any end
			// response arrives.
			return m_RocHuntEnd.CardList.Length;
		}
		return 0;
	}

	public HuntCardInfo GetCharityHuntCardInfo()
	{
		// Always takes the first charity card, with casino index 0 and no drum.
		RocHuntCard card = m_RocHuntStart.CardCharity[0];
		return new HuntCardInfo(ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(card.CardTemplateId, true), card, 0, null);
	}

	public int GetUnlockLevel(int idx)
	{
		Tm_hunt param = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_hunt>();
		// iidxで該当するparamをサーチ
		foreach (Tm_hunt_list tmItem in param.items)
		{
			// Compares only the low 16 bits of each template ID, for example 0x10005 & 0xFFFF
			// gives 5. The first match wins, and no match gives 0.
			if ((tmItem.hunt_template_id & 0xFFFF) == idx)
			{
				return tmItem.unlock_level;
			}
		}
		return 0;
	}

	public bool IsInvisible(int idx)
	{
		Tm_hunt param = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_hunt>();

		// iidxで該当するparamをサーチ
		foreach (Tm_hunt_list tmItem in param.items)
		{
			// Uses the same low-16-bit match as GetUnlockLevel; no match gives false.
			if ((tmItem.hunt_template_id & 0xFFFF) == idx)
			{
				return tmItem.invisible > 0;
			}
		}

		return false;
	}

	// Huntを開始している場合のみ有効
	public bool GetEnemySwitch( HuntDefine.EEnemyType type )
	{
		bool bResult = false;
		int templateId = GetHuntTemplateId();
		// Returns false when no template ID can be resolved.
		if( templateId < 0) { return bResult; }
		Tm_hunt_list tmHuntParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( templateId );
		switch( type )
		{
		case HuntDefine.EEnemyType.eWalker:
			// A table value of 0 yields true. eStrTop and eStrRoof share the straight column, and
			// any other type falls back to the walker column.
			bResult = tmHuntParam.walker == 0;
			break;
		case HuntDefine.EEnemyType.eHunter:
			bResult = tmHuntParam.hunter == 0;
			break;
		case HuntDefine.EEnemyType.eAttacker:
			bResult = tmHuntParam.attacker == 0;
			break;
		case HuntDefine.EEnemyType.eStrTop:
		case HuntDefine.EEnemyType.eStrRoof:
			bResult = tmHuntParam.straight == 0;
			break;
		default:
			bResult = tmHuntParam.walker == 0;
			break;
		}
		return bResult;
	}
	public bool IsEventStageGimmick( int type )
	{
		// Looks up StartHuntTempleteID directly rather than the template resolved through Stage.
		Tm_hunt_list list= ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( StartHuntTempleteID );
		if( list == null ) {
			return false;
		}
		Tm_hunt_gimmick_list gimmickList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntGimmickList( list.hunt_gimmick_id );
		if( gimmickList == null ) {
			return false;
		}
		// True only when the hunt has a positive gimmick ID and the gimmick's type equals the
		// given type.
		if( list.hunt_gimmick_id > 0 &&
		   type == gimmickList.type ) {
			return true;
		}
		return false;
	}

	// イベントフィールドまたは、激戦区のパラーメータを取得
	public int GetGimmickParam( int param ) {
		int templateId = GetHuntTemplateId();
		if( templateId < 0) { return (-1); }
		Tm_hunt_list tmHuntParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(templateId);
		Tm_hunt_gimmick_list tmHuntGimmickParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntGimmickList (tmHuntParam.hunt_gimmick_id);
		int retVal = -1;
		if (tmHuntGimmickParam == null) {
			return retVal;
		}
		// Indexes 0 to 3 select value0 to value3. Any other index, a missing gimmick entry or an
		// unresolved template gives -1.
		switch (param) {
		case 0:
			retVal = tmHuntGimmickParam.value0;
			break;
		case 1:
			retVal = tmHuntGimmickParam.value1;
			break;
		case 2:
			retVal = tmHuntGimmickParam.value2;
			break;
		case 3:
			retVal = tmHuntGimmickParam.value3;
			break;
		default:
			break;
		}
		return retVal;
	}

	// ギミック出現数
	public int GetGimmickCount( int maxGimmickCount = 0 ) {
		// Until the eHunt1Complete tutorial step is done, the caller's maximum (default 0) is
		// returned. After that, the count comes from the start response, which must be present.
		if (!TutorialMng.Inst.IsDone (TutorialDefine.ETutorialRivision.eHunt1Complete)) {
			// まだ前半
			return maxGimmickCount;
		}
		return m_RocHuntStart.GimmickCount;
	}

	// 敵パラーメータ取得
	public HEnemyBaseParam GetEnemyParam(int enemy)
	{
		int templateId = GetHuntTemplateId();
		if( templateId < 0) { return (null); }

		Tm_hunt_silhouette_param_list[] tmHuntSilhouetteParamList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntSilhouetteParamList(templateId);      // silhouette_param
		Tm_hunt_silhouette_pattern_list[] tmHuntSilhouettePatternList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntSilhouettePatternList(templateId);  // silhouette_pattern
		Tm_hunt_list tmHuntParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( templateId );
		if( tmHuntSilhouetteParamList == null ) { return null; }
		if( tmHuntSilhouettePatternList == null ) { return null; }
		if( tmHuntParam == null ) { return null; }

		// Table values are stored scaled by 100 and divided by 100.0f here, for example 150 gives
		// 1.5f. enemy must be a valid index into both the param and pattern arrays.
		HEnemyBaseParam param = new HEnemyBaseParam(/*draw_mg*/0.0f,
													/*attack_count_min*/ 60,
													/*attack_count_max*/ 300,
													/*attack_dmg_ratio*/       tmHuntSilhouettePatternList[enemy].DamageAtkRatio							/ 100.0f,
													/*idle_time_min*/          tmHuntSilhouetteParamList[enemy].IdleTimeMin 							/ 100.0f,
													/*idle_time_max*/          tmHuntSilhouetteParamList[enemy].IdleTimeMax							/ 100.0f,
													/*walk_range*/             tmHuntSilhouetteParamList[enemy].WalkRange							/ 100.0f,
													/*walk_dir_ratio*/         tmHuntSilhouettePatternList[enemy].WalkDirRatio						/ 100.0f,
													/*walk_speed_min*/         tmHuntSilhouetteParamList[enemy].WalkSpdMin							/ 100.0f,
													/*walk_speed_max*/         tmHuntSilhouetteParamList[enemy].WalkSpdMax							/ 100.0f,
													/*walk_anim_spd*/          tmHuntSilhouetteParamList[enemy].WalkAnimSpd							/ 100.0f,
													/*move_range*/             tmHuntSilhouetteParamList[enemy].MoveRange							/ 100.0f,
													/*move_speed*/             120.0f,
													/*move_blend_time*/        tmHuntSilhouetteParamList[enemy].AnimBlendTime						/ 100.0f,
													/*atk_search_span*/        tmHuntSilhouetteParamList[enemy].AtkRange 							/ 100.0f,
													/*atk_dir_ratio*/          tmHuntSilhouettePatternList[enemy].AtkDirRatio						/ 100.0f,
													/*atk_wait_sec*/           tmHuntSilhouetteParamList[enemy].AttackInterval							/ 100.0f,
													/*atk_wait_sec_before_atk*/0.0f,
													/*atk_wait_sec_after_atk*/ 2.0f,
													/*atk_move_speed*/         tmHuntSilhouetteParamList[enemy].AttackWalkSpd						/ 100.0f,
													/*atk_anim_spd*/           tmHuntSilhouetteParamList[enemy].AtkAnimSpd							/ 100.0f,
													/*runaway_range*/          tmHuntSilhouetteParamList[enemy].RunAwayRange							/ 100.0f,
													/*runaway_dir_ratio*/      tmHuntSilhouettePatternList[enemy].RunAwayDirRatio					/ 100.0f,
													/*runaway_spd*/            tmHuntSilhouetteParamList[enemy].RunAwaySpd							/ 100.0f,
													/*runaway_anim_spd*/       tmHuntSilhouetteParamList[enemy].RunAwayAnimSpd						/ 100.0f,
													/*runaway_sec_min*/        0.3f,
													/*runaway_sec_max*/        1.0f,
													/*sheadow_scale*/          tmHuntSilhouetteParamList[enemy].ShadowScale							/ 100.0f,
													/*patting*/                1,  // 暫定で撫でるだけは有効に
													/*enemyScale*/             tmHuntSilhouetteParamList[enemy].Scale								/ 100.0f);

		return param;
	}

	public void deleteActiveHuntEventFromList(HuntStageInfo info)
	{
		for (int i = 0; i < m_ActiveHuntEventList.Count; i++)
		{
			if(m_ActiveHuntEventList[i].HuntID == info.HuntID)
			{
				// Matches by HuntID rather than by reference, so a different instance with the
				// same ID removes the stored clone, and only the first match is removed.
				m_ActiveHuntEventList.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Resolution order: first the stage entry matching the current Stage, then the first entry
	/// flagged isLimited, otherwise -1. For example, with Stage unmatched and the second entry
	/// limited, that entry's HuntID is returned.
	/// </summary>
	private int GetHuntTemplateId()
	{
		if (m_HuntStageInfo == null)
		{
			return -1;
		}

		// 激戦区か、ハンティングフィールドは stageで判定
		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.IsMatchStage( Stage ))
			{
				return info.HuntID;
			}
		}

		// 激戦区と、ハンティングフィールド以外（イベントっぽいの）の場合 is_limitedで判定
		foreach (HuntStageInfo info in m_HuntStageInfo)
		{
			if (info.isLimited)
			{
				return info.HuntID;
			}
		}

		return -1;
	}

	private int GetStageGimmick()
	{
		if (m_HuntStageInfo == null)
		{
			return -1;
		}

		int templateId = GetHuntTemplateId();
		Tm_hunt_list info = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(templateId);

		// A positive gimmick ID of type 0 or 1 maps to the EFlame values; other types fall through
		// to the checks below.
		if (info.hunt_gimmick_id > 0)
		{
			Tm_hunt_gimmick_list tmGimmickParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntGimmickList(info.hunt_gimmick_id);         // hunt_gimmick
			if( tmGimmickParam != null ) {
				if (tmGimmickParam.type == 0)
				{
					return (int)HuntStageDefine.EFlame.eEffect;
				}
				else if (tmGimmickParam.type == 1)
				{
					return (int)HuntStageDefine.EFlame.eThrower;
				}
			}
		}

		// Returns 2 when the hunt's casino template appears in the casino drum table, and 3 below
		// when its carrier template appears in the carrier supply table. Checks run in order and
		// the first hit wins.
		if( info.casino_template_id > 0)
		{
			Tm_casino_drum casinoDrum = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_casino_drum>();      // casino_drum
			foreach( Tm_casino_drum_list tmItem in casinoDrum.items ) {
				if( tmItem.casino_template_id == info.casino_template_id ){
					return 2;
				}
			}
		}

		if( info.carrier_template_id > 0)
		{
			Tm_carrier_supply carierSupply = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_carrier_supply>();      // carrier_suppy
			foreach( Tm_carrier_supply_list tmItem in carierSupply.items ) {
				if( tmItem.carrier_template_id == info.carrier_template_id ){
					return 3;
				}
			}
		}

		// The extension table's type is the last candidate; with none of the checks matching, the
		// result is -1.
		if (info.has_extension>0)
		{
			Tm_hunt_extension_list tmExParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionList(templateId);
			if (tmExParam != null)
			{
				return tmExParam.type;
			}
		}

		return -1;
	}


	/// <summary>
	/// ハントスタートのリクエスト
	/// </summary>
	/// <param name="huntTemplateId"></param>
	/// <param name="huntType"></param>
	/// <param name="itemIndex"></param>
	public void RequestHuntStart(int huntTemplateId, ServerDefine huntType, int itemIndex, System.Action<bool, ServerResultCode> didLoad)
	{
		// The tutorial step is advanced before the start request is sent. If that step fails,
		// didLoad receives (false, FAILURE) and no start request is made; on success didLoad is
		// passed on to the start request unchanged.
		GameMng.Inst.TutorialMng.RequestPlayerIncrementTutorial (
			TutorialDefine.ETutorialRivision.eHunt2Complete, (success) => {
				if(!success){
					didLoad (false, ServerResultCode.FAILURE);
					return;
				}
				ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestStart (huntTemplateId, huntType, itemIndex, didLoad);
				return;
			}
		);
	}
}
