/*
 * Builds decks automatically from the player's cards. The constructor wraps each card in EditCard
 * and sorts the list once, strongest first. Each GetDeck overload hands a copy of that ordered
 * list to a creator and stores the result in Deck. The field creator takes cards from the top up
 * to deck capacity. The colosseum creator takes cards in order while each one passes the league's
 * rule checks. The tutorial creator skips cards that match startup-deck entries marked -1 for the
 * current tutorial stage. Since every creator walks the list in sorted order, the sort decides
 * which cards are chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 自動編成のロジック.
/// </summary>
public class DeckAutoEditor
{
	#region enum
    /// <summary>
    /// Only eField and eTutorial are given a creator in GetDeck(EDeckType).
    /// </summary>
    public enum EDeckType
	{
		eField,
		eTutorial,//チュートリアル
		eOther0,
		eOther1,
		eOther2,
		eOther3,
	}
	#endregion

	#region Value
	/// <summary>
	/// Results for List.Sort: VAL_LEFT puts x first and VAL_RIGHT puts y first.
	/// </summary>
	private const int VAL_RIGHT = 1;
	private const int VAL_LEFT = -1;
	private const int VAL_EQUE = 0;

	/// <summary>
	/// Last deck made by any GetDeck overload; null until one is called.
	/// </summary>
	private DeckInfo m_LastDeck = null;

	private List<EditCard> m_List = new List<EditCard>();
	#endregion

    /// <summary>
    /// 生成済みのデッキデータ.
    /// </summary>
    public DeckInfo Deck
    {
        get { return this.m_LastDeck; }
        private set { m_LastDeck = value; }
    }

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="card"></param>
	public DeckAutoEditor(CardInfo[] card)
	{
		// A null array leaves the list empty, and every creator then returns an empty deck.
		if (card == null) {
			return;
		}

		for (int i = 0; i < card.Length; ++i) {
			m_List.Add(new EditCard(card[i]));
		}
        
		// Sorts by average base stat (highest first), then average extra stat, then rarity, then
		// older registration first. The same unique card compares equal. Example: a card averaging
		// 40 goes ahead of one averaging 35, whatever their rarity.
		m_List.Sort((x, y) =>
        {
            if (x.Card.UniqueCardID == y.Card.UniqueCardID)
            {
                return 0;
            }
			if (x.AvgParam != y.AvgParam) {
				return (x.AvgParam > y.AvgParam) ? VAL_LEFT : VAL_RIGHT;
			}
			if (x.AvgAddParam != y.AvgAddParam) {
				return (x.AvgAddParam > y.AvgAddParam) ? VAL_LEFT : VAL_RIGHT;
			}
			if (x.Rarity != y.Rarity) {
				return (x.Rarity > y.Rarity) ? VAL_LEFT : VAL_RIGHT;
			}
            return (x.RegisterDate <= y.RegisterDate) ? VAL_LEFT : VAL_RIGHT;
		});
	}

	public DeckInfo GetDeck(EDeckType type)
	{
		IDeckCreator creator = null;
		switch (type) {
		case EDeckType.eField:
			// ToArray gives each creator its own copy, so building a deck never changes m_List.
			creator = new FieldDeckCreator(m_List.ToArray());
			break;
		case EDeckType.eTutorial:
			creator = new TutorialDeckCreator(m_List.ToArray());
			break;
		}
		Deck = creator.Create();
		return Deck;
	}
	
	/// <summary>
	/// 指定リーグに対応したデッキを自動で作る.
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public DeckInfo GetDeck(ColosseumDefine.ELeague type)
	{
		IDeckCreator creator = null;
		// 指定リーグが持つルール情報を取得.
		ColosseumRuleInfo ruleList = GameMng.Inst.ColosseumMng.ActiveInfo;
		ColosseumRuleInfo.RuleDetail rule = null;
		int nameIndex = (int)type;
		rule = ruleList.GetRuleAtNameIdx(nameIndex);
		creator = new ColosseumDeckCreator(rule, m_List.ToArray());
		
		// A null rule is only logged. The colosseum creator then returns an empty deck, because
		// its loop needs a rule.
		if (rule == null) {
			Debug.LogError("ColosseumRuleInfo in GameState_Home RuleDetail == null !! Type " + type.ToString());
		}
		Deck = creator.Create();
		
		return Deck;
	}
	/// <summary>
	/// 指定リーグに対応したデッキを自動で作る(互換用).
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public DeckInfo GetDeck(ColosseumLeagueInfo info)
	{
		// Turns the league info's name index back into the enum and does the same lookup.
		ColosseumDefine.ELeague type = (ColosseumDefine.ELeague)info.NameIndex;
		return GetDeck(type);
	}

	/// <summary>
	/// Base for the creators: it copies the sorted cards into m_Card in the same order.
	/// </summary>
	abstract class IDeckCreator
	{
        protected List<EditCard> m_Card = new List<EditCard>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="card"></param>
		public IDeckCreator(EditCard[] card)
        {
            foreach (var item in card)
            {
                m_Card.Add(item);
            }
        }

		public abstract DeckInfo Create();

		/// <summary>
		/// デッキデータ作成時に格納される数.
		/// </summary>
		protected virtual int DeckNum { get { return Mathf.Min(this.CardNum, DeckInfo.Capacity); } }

        /// <summary>
        /// 現在のカード数.
        /// </summary>
        protected int CardNum { get { return this.m_Card.Count; } }
	}
    /// <summary>
    /// 通常のデッキ編成情報生成クラス.
    /// </summary>
	class FieldDeckCreator : IDeckCreator
	{
		public FieldDeckCreator(EditCard[] card) : base(card){ }

		/// <summary>
		/// Takes the top DeckNum cards of the sorted list with no further checks.
		/// </summary>
		public override DeckInfo Create()
		{
			List<CardInfo> cardList = new List<CardInfo>();

			for (int index = 0; index < this.DeckNum; ++index) {
                cardList.Add(m_Card[index].Card);
			}
			
			return new DeckInfo(cardList.ToArray());
		}
	}
    /// <summary>
    /// コロシアムデッキ編成情報生成クラス.
    /// </summary>
	class ColosseumDeckCreator : IDeckCreator
	{
		private ColosseumRuleInfo.RuleDetail m_Rule = null;

		public ColosseumDeckCreator(ColosseumRuleInfo.RuleDetail rule, EditCard[] card) : base(card)
		{
			m_Rule = rule;
		}

		public override DeckInfo Create()
		{
			// 作成するデッキ内に保持するカード情報.
			List<CardInfo> cardList = new List<CardInfo>();

			CardInfo pickCard = null;
			int playerLv = GameMng.Inst.PlayerInfo.Level;
            // Walks the sorted cards until the rule's CardNumMax is reached. A skipped card does
            // not end the walk, so a later, weaker card can take its place.
            for (int index = 0; index < CardNum && m_Rule != null && cardList.Count < m_Rule.CardNumMax; index++)
			{
                pickCard = m_Card[index].Card;

				if(!IsEntry (pickCard, cardList, playerLv)) {
					continue;
				}
                
				cardList.Add(pickCard);
			}

			DeckInfo deckInfo = new DeckInfo(cardList.ToArray());

			cardList.Clear();

			return deckInfo;
		}

        /// <summary>
        /// コロシアム参加条件を満たしたものか判定する
        /// </summary>
		private bool IsEntry(CardInfo card, List<CardInfo> list, int playerLv)
		{
            // ルール未指定.
            if (m_Rule == null)
			{
                return false;
            }

			// 参加不可.
			if(m_Rule.IsDisable(card))
			{
				return false;
			}

			// 下限レベル制限付をしている場合で,制限レベル以下過ぎた場合は除外.
			if (m_Rule.isLowLimitLv && card.Level < m_Rule.LowLimitLv) {
				// Level limits apply only when their flags are set; a card exactly at LowLimitLv
				// or MaxLimitLv passes.
				return false;
			}
			// 上限レベル制限付をしている場合で,制限レベルより上であれば除外.
			if (m_Rule.isMaxLimitLv && card.Level > m_Rule.MaxLimitLv) {
				return false;
			}
            // 重複禁止.
			if (m_Rule.isSame && list.Find(obj => obj.BaseCard.TemplateID == card.BaseCard.TemplateID) != null) {
				// With isSame, a second card with the same TemplateID is rejected even when it is
				// a different owned copy.
				return false;
			}

			// 上限SR枚数以上は拒否.
			if (m_Rule.isLimitSR && card.BaseCard.Rank == CardDefine.ERank.eRank4) {
				// Counts the rank-4 cards already picked. With LimitSR 2, the third rank-4 card is
				// rejected; with LimitSR 0, every rank-4 card is rejected.
				List<CardInfo> findCard = list.FindAll(obj => (obj.BaseCard.Rank == CardDefine.ERank.eRank4));
				if (findCard.Count >= m_Rule.LimitSR) {
					return false;
				}
			}
            // 上限UR枚数以上は拒否.
			if (m_Rule.isLimitUR && card.BaseCard.Rank == CardDefine.ERank.eRank5) {
				List<CardInfo> findCard = list.FindAll(obj => (obj.BaseCard.Rank == CardDefine.ERank.eRank5));
				if (findCard.Count >= m_Rule.LimitUR) {
					return false;
				}
			}

			// 指定レアカードの上限枚数以上か？
			// 超えていれば失格.
			if (m_Rule.IsRareLimitCard(card)) {
				// The rare cap counts every picked card of rank 3 or higher, not only the cards
				// IsRareLimitCard matches.
				List<CardInfo> findCard = list.FindAll(obj => (int)obj.BaseCard.Rank >= 3);
				if (findCard.Count >= m_Rule.RareCapacity) {
					return false;
				}
			}

            // 指定特性カードの上限枚数以上か？
			if (m_Rule.isLimitS0 && card.BaseCard.Special == CardDefine.ESpecial.eMiddle) {
                // Each special tier has its own flag and cap, and counts only the picked cards of
                // that same tier.
                List<CardInfo> findCard = list.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eMiddle);
                if (findCard.Count >= m_Rule.LimitS0) {
                    return false;
                }
            }
            if (m_Rule.isLimitS1 && card.BaseCard.Special == CardDefine.ESpecial.eStrong) {
                List<CardInfo> findCard = list.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eStrong);
                if (findCard.Count >= m_Rule.LimitS1) {
                    return false;
                }
            }
            if (m_Rule.isLimitS2 && card.BaseCard.Special == CardDefine.ESpecial.eMightiy) {
                List<CardInfo> findCard = list.FindAll(obj => obj.BaseCard.Special == CardDefine.ESpecial.eMightiy);
                if (findCard.Count >= m_Rule.LimitS2) {
                    return false;
                }
            }

            // 指定エリートカードの上限枚数以上か？
            // 超えていれば失格.
            if (m_Rule.IsEliteLimitCard(card)) {
                // The elite cap counts every picked card whose Special is not eNone.
                List<CardInfo> findCard = list.FindAll(obj => obj.BaseCard.Special != CardDefine.ESpecial.eNone);
                if (findCard.Count >= m_Rule.EliteCapacity) {
                    return false;
                }
            }

			// 条件に当てはまれば参加!!
			return true;
		}
	}

    /// <summary>
    /// チュートリアルのデッキ作成.
    /// </summary>
    class TutorialDeckCreator : IDeckCreator
    {
        /// <summary>
        /// Maps a startup slot index to the chosen card. It is filled by SetFixedDeck and read by
        /// IsDeckEntry.
        /// </summary>
        private IDictionary<int, CardInfo> m_DeckList = new Dictionary<int, CardInfo>();

        public TutorialDeckCreator(EditCard[] card) : base(card) { }

        public override DeckInfo Create()
        {
            List<CardInfo> cardList = new List<CardInfo>();
            // The deck_0 column is used until the field-deck tutorial step is done, and deck_1
            // after that.
            bool isField = !GameMng.Inst.TutorialMng.IsDone(TutorialDefine.ETutorialRivision.eDeckFieldComplete);

            List<ZALDENEX.Net.Tm_startup_deck_list> ignoreList = GetIgnoreList(isField);
            foreach (var item in m_Card)
            {
                EditCard addItem = item;

                // Each ignore entry removes at most one card. The first matching card in sorted
                // order uses up the entry, so a second copy is kept unless another entry also
                // matches it.
                int index = ignoreList.FindIndex(ignore => ignore.IsStartup(addItem.Card));
                if (index != -1)
                {
                    ignoreList.RemoveAt(index);
                    continue;
                }

                cardList.Add(addItem.Card);
                // Stops at DeckInfo.Capacity; cards past that point are never looked at.
                if (cardList.Count >= DeckInfo.Capacity)
                {
                    break;
                }
            }

            ignoreList.Clear();
            ignoreList = null;

            return new DeckInfo(cardList.ToArray());
        }

        /// <summary>
        /// スターターデッキのマスタリスト取得.
        /// </summary>
        /// <returns></returns>
        private ZALDENEX.Net.Tm_startup_deck_list[] GetStartupList()
        {
            return ZALDENEXApp.SharedInstance.ParamManager.GetTmStartupDeckList(0);
        }

        /// <summary>
        /// 固定のデッキ作成.
        /// </summary>
        /// <param name="isField"></param>
        private void SetFixedDeck(bool isField)
        {
            ZALDENEX.Net.Tm_startup_deck_list[] helpList = GetStartupList();
            int cardIndex = 0;
            foreach (var item in helpList)
            {
                ZALDENEX.Net.Tm_startup_deck_list startupCard = item;

                // 無視する情報設定.
                cardIndex = (isField) ? startupCard.deck_0 : startupCard.deck_1;
                // A value of -1 means the entry has no slot in this stage.
                if (cardIndex == -1)
                {
                    continue;
                }

                // デッキがいっぱいになっていたらアウト.
                if (m_DeckList.Count >= DeckInfo.Capacity)
                {
                    break;
                }

                // このマスタデータに当てはまるカードをカードリストの中から探し出す.
                EditCard editData = m_Card.Find(edit =>
                {
                    CardInfo card = edit.Card;
                    
                    // デッキに含まれる情報だった場合、無視する.
                    if (IsDeckEntry(card))
                    {
                        return false;
                    }

                    return startupCard.IsStartup(card);
                });

                if (editData == null)
                {
                    continue;
                }
                
                // When two entries share a slot index, the first one found keeps the slot.
                if (m_DeckList.ContainsKey(cardIndex) == false)
                {
                    m_DeckList.Add(cardIndex, editData.Card);
                }
            }
        }

        /// <summary>
        /// 無視するカード情報の作成.
        /// ※フィールド、バトルで対応して居るかどうかの情報
        /// </summary>
        /// <returns></returns>
        private List<ZALDENEX.Net.Tm_startup_deck_list> GetIgnoreList(bool isField)
        {
            List<ZALDENEX.Net.Tm_startup_deck_list> ignoreList = new List<ZALDENEX.Net.Tm_startup_deck_list>();

            ZALDENEX.Net.Tm_startup_deck_list[] startupList = GetStartupList();
            int cardIndex = 0;
            foreach (var item in startupList)
            {
                // Collects the entries that have -1 in the current stage's column; Create drops
                // the cards that match them.
                cardIndex = (isField) ? item.deck_0 : item.deck_1;

                // 無視する情報設定.
                if (cardIndex == -1)
                {
                    ignoreList.Add(item);
                }
            }

            return ignoreList;
        }

        /// <summary>
        /// カードが出撃パーティに含まれているか判定.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        bool IsDeckEntry(CardInfo other)
        {
            // Matches by UniqueCardID, so a different copy of the same template does not count as
            // placed.
            foreach (var item in m_DeckList.Values)
            {
                CardInfo card = item;

                // 出撃パーティ内に含まれているカードか、判定する.
                if (other.UniqueCardID == card.UniqueCardID)
                {
                    return true;
                }
            }

            return false;
        }
    }

	/// <summary>
	/// 自動編成に使用するカードラップクラス.
	/// </summary>
	class EditCard
	{
		private CardInfo m_Card = null;

		/// <summary>
		/// 平均パラメータ数.
		/// </summary>
		public int AvgParam { get; private set; }

		/// <summary>
		/// 平均追加パラメータ数.
		/// </summary>
		public int AvgAddParam { get; private set; }

		/// <summary>
		/// カードのレアリティ.
		/// </summary>
		public int Rarity { get { return (int)m_Card.BaseCard.Rank; } }

        /// <summary>
        /// 登録日時.
        /// </summary>
        public ulong RegisterDate { get { return m_Card.RegisterDate; } }

		/// <summary>
		/// カード情報.
		/// </summary>
		public CardInfo Card { get { return m_Card; } }

        /// <summary>
        /// Constructor.
        /// </summary>
		public EditCard(CardInfo card)
		{
			this.m_Card = card;
			// Floor of the mean of the six base stats. Example: 100+50+30+20+10+5 = 215, and 215/6
			// ≈ 35.8, so 35. This is the sort's first key.
			this.AvgParam = Mathf.FloorToInt((m_Card.HP + m_Card.MP + m_Card.Atk + m_Card.Def + m_Card.Spd + m_Card.Int) / 6.0f);
			// The same averaging over the six extra stats; this is the sort's second key.
			this.AvgAddParam = Mathf.FloorToInt((m_Card.ExtHP + m_Card.ExtMP + m_Card.ExtAtk + m_Card.ExtDef + m_Card.ExtSpd + m_Card.ExtInt) / 6.0f);
		}
	}
}
