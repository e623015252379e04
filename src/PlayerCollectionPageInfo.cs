/*
 * Describes one page of the card collection by pairing the page's master card list, fetched by
 * page number at construction, with the server's collected-card list and the optional page bonus.
 * Completion compares the count of collected entries with the count of master cards. Card queries
 * first map a collection index to a master card, then look up the collected entry by its card
 * template ID. Dispose drops all three references.
 */
using System;
using ZALDENEX.Net;

/// <summary>
/// 図鑑ページ情報
/// </summary>
public class PlayerCollectionPageInfo
{
	/// <summary>
	/// ページ、ナンバー、報酬
	/// </summary>
	/// <param name="page">図鑑ページ</param>
	/// <param name="nomble">図鑑ナンバー</param>
	/// <param name="tmCollectionBonusList">図鑑報酬リスト</param>
	public PlayerCollectionPageInfo(int page, int nomble, Tm_collection_bonus_list tmCollectionBonusList, RocCollectionCardlist rocCollectionCardList)
	{
		if (tmCollectionBonusList == null)
		{
		}

		m_TmCollectionBonusList = tmCollectionBonusList;
		m_RocCollectionCardList = rocCollectionCardList;

		Page = page;
		Nomble = nomble;
		m_TmCard = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardListByPage(Page);
	}

	public bool BonusIssued
	{
		// Any positive BonusIssued counts as issued, while FirstComplete instead tests for
		// equality with one defined state.
		get { return m_RocCollectionCardList.BonusIssued > 0 ? true : false; }
	}

	public int Page { get; private set; }		// 図鑑ページ
	public int Nomble { get; private set; }		// 図鑑ナンバー

	// CardListの件数(取得済み分)
	public int CollectionCardNum
	{
		get { return m_RocCollectionCardList.CardList.Length; }
	}

	// 取得可能なカード数
	public int TotalCardNum
	{
		get { return m_TmCard.Length; }
	}

	// 図鑑完成
	public bool IsComplete
	{
		// Equal counts alone decide completion, for example 12 collected entries against 12 master
		// cards.
		get { return CollectionCardNum == TotalCardNum; }
	}

	// 初回報酬受け取り済み
	public bool FirstComplete
	{
		get { return m_RocCollectionCardList.BonusIssued == ZukanDefine.BONUS_STATE_FIRST_ISSUED; }
	}

	// プレゼントタイプ
	public GameDefine.EPresent Present
	{
		// Without a bonus list, Present, ItemID and ItemNum all fall back to 0.
		get { return (GameDefine.EPresent)( m_TmCollectionBonusList != null ? m_TmCollectionBonusList.type : 0 ); }
	}

	// プレゼントアイテムID
	public int ItemID
	{
		get { return (m_TmCollectionBonusList != null ? m_TmCollectionBonusList.template_id : 0); }
	}

	// プレゼントアイテム数
	public int ItemNum
	{
		get { return (m_TmCollectionBonusList != null ? m_TmCollectionBonusList.value : 0); }
	}

	/// <summary>
	/// 指定インデックスのカード情報を取得.
	/// </summary>
	/// <param name="idx">カードidx(1 ～ 100).</param>
	public PlayerCollectionCardInfo GetCard(int idx)
	{
		Tm_card_list tmCard = FindTmCard(idx);
		if (tmCard == null)
		{
			return null;
		}

		// entryCard stays null when the card has not been collected, and that null is passed on to
		// PlayerCollectionCardInfo.
		RocCollectionCard entryCard = FindEntryCard(tmCard.card_template_id);
		BaseCardData baseCardData = BaseCardData.GetBaseCard(tmCard.card_template_id);
		return new PlayerCollectionCardInfo(Page, idx, baseCardData, entryCard);
	}

	/// <summary>
	/// 登録済みカードかどうかを判定.
	/// </summary>
	public bool IsEntryCardByIndex(int collectionIdx)
	{
		Tm_card_list tmCard = FindTmCard(collectionIdx);
		if (tmCard == null)
		{
			return false;
		}

		return IsEntryCardByTemplateId(tmCard.card_template_id);
	}

	/// <summary>
	/// 登録済みカードかどうかを判定.
	/// </summary>
	/// <param name="templateId">カードテンプレートID.</param>
	public bool IsEntryCardByTemplateId(int templateId)
	{
		return (FindEntryCard(templateId) != null);
	}

	/// <summary>
	/// 登録済みカードを検索(テンプレートID応じて)
	/// </summary>
	/// <param name="templateId">カードテンプレートID.</param>
	private RocCollectionCard FindEntryCard(int templateId)
	{
		// Array.Find returns null when nothing matches, which IsEntryCardByTemplateId reads as not
		// registered.
		return Array.Find(m_RocCollectionCardList.CardList, i => i.CardTemplateId == templateId);
	}

	/// <summary>
	/// 指定インデックスのカード情報を取得.
	/// </summary>
	/// <param name="collectionIdx">カードテンプレート秘匿ID(1 ～ 100).</param>
	private Tm_card_list FindTmCard(int collectionIdx)
	{
		// The match is on collection_index, not on array position, so a number with no master card
		// returns null.
		return Array.Find(m_TmCard, i => i.collection_index == collectionIdx);
	}

	/// <summary>
	/// 破棄（Dispose）
	/// </summary>
	public void Dispose()
	{
		m_TmCollectionBonusList = null;
		m_RocCollectionCardList = null;
		m_TmCard = null;
	}

	// 図鑑報酬リスト
	private Tm_collection_bonus_list m_TmCollectionBonusList = null;
	private RocCollectionCardlist m_RocCollectionCardList = null;
	private Tm_card_list[] m_TmCard = null;
}
