/*
 * Holds an ordered deck of the player's cards, addressed by slot, with Capacity slots. A deck is
 * built from player collection indexes (NewData), from a template pattern, or from a server deck
 * (UpdateFrom). It is exported either as collection indexes padded to Capacity (CardIdx) or as
 * unique IDs (GetCardIDAry). Every lookup goes through GameMng.Inst.PlayerInfo.Card, and cards are
 * matched by UniqueCardID. SetCard, SwapCard and RemoveCardByIndex set isUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeckInfo
{
    #region Member

    // Deck一枚の無効データの場合のindex
    public static readonly int InvalidId = -1;
	/// <summary>
	/// Slot count: NewData fills up to it, CardIdx pads to it, and SetCard rejects slots outside
	/// 0..Capacity-1.
	/// </summary>
	public static readonly int Capacity = 10;
    List<CardInfo> m_Card = new List<CardInfo>(); //!< カード情報
    #endregion

    #region Access Method

	/// <summary>
	/// 空のdata作成
	/// </summary>
	/// <param name="cardAryIdx"></param>
	/// <param name="length"></param>
	/// <returns></returns>
	public static DeckInfo NewData(int[] cardAryIdx,int length)
	{
		List<CardInfo> list = new List<CardInfo>();
		// Each entry is a player collection index. InvalidId slots and indexes with no card are
		// dropped, so the chosen cards close up in their given order.
		foreach (int idx in cardAryIdx)
		{
			/// 空データチェック.
			if (idx == DeckInfo.InvalidId)
				continue;
			CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(idx);
			if (card != null)
				list.Add(card);
		}
		// Tops the list up from player card index i, starting at 0 and skipping cards already
		// taken from cardAryIdx.
		for (int i = 0; list.Count < DeckInfo.Capacity; i++)
		{
			CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(i);
			/// リストをこれ以上入れてもカードの情報がない場合中断.
			if (card == null)
				break;
			// Example: with cardAryIdx {3, -1, 5} and 20 player cards, the first pass gives c3,
			// c5. Top-up adds c0, c1, c2, skips c3, adds c4, skips c5, then adds c6 to c9,
			// stopping at 10 cards.
			if (!list.Exists(c => c.UniqueCardID == card.UniqueCardID))
				list.Add(card);
		}
		return new DeckInfo(list);
	}

	/// <summary>
	/// 空のdata作成+テンプレートdata(どちらでも)
	/// </summary>
	/// <param name="patarn"></param>
	/// <returns></returns>
	public static DeckInfo NewData( int patarn)
	{
		List<CardInfo> list = new List<CardInfo>();
		switch (patarn)
		{
			default:
			{
				// Any pattern other than 1 takes the first min(Num, Capacity) cards of the
				// collection, in collection order.
				for (int i = 0; i < GameMng.Inst.PlayerInfo.Card.Num && i < DeckInfo.Capacity; i++)
				{
					list.Add(GameMng.Inst.PlayerInfo.Card.GetCardByIdx(i));
				}
			}
			break;
			case 1:
			{
				for (int i = 0; i < GameMng.Inst.PlayerInfo.Card.Num && i < DeckInfo.Capacity; i++)
				{
					// Pattern 1 walks the collection from its end. With Num 15 it takes indexes 14
					// down to 5.
					list.Add(GameMng.Inst.PlayerInfo.Card.GetCardByIdx((GameMng.Inst.PlayerInfo.Card.Num - 1) - i));
				}
			}
			break;
		}
        return new DeckInfo(list);
    }

    public DeckInfo()
    {
    }

    //!< デッキのカード情報を接続
    public DeckInfo(CardInfo[] cards)
    {
        // A null array leaves an empty deck.
        if (cards == null) return;

        foreach (CardInfo c in cards)
        {
            m_Card.Add(c);
        }
    }

    //!< デッキのカード情報を接続
    public DeckInfo(List<CardInfo> cards)
    {
        if (cards == null) return;

        m_Card.AddRange(cards);

        Dump();
    }

    #endregion

    public bool isUpdate { set; get; }

    public int DeckNum
    {
        get { return m_Card.Count; }
    }

    /// <summary>
    /// Converts each deck card back to its current collection index, then pads with InvalidId. For
    /// example, a 7-card deck yields 7 indexes followed by three -1 entries, the same shape NewData
    /// reads.
    /// </summary>
    public int[] CardIdx
    {
        get
        {
            List<int> result = new List<int>();
            foreach (CardInfo card in m_Card)
            {
                int idx = GameMng.Inst.PlayerInfo.Card.GetCardIdxById(card.UniqueCardID);
                result.Add(idx);
            }

            for (var i = result.Count; i < DeckInfo.Capacity; ++i)
            {
                result.Add(DeckInfo.InvalidId);
            }

            return result.ToArray();
        }
    }

    // 消去
    public void Dispose()
    {
        m_Card.Clear();
    }

    private bool IsValid()
    {
        return DeckNum > 0;
    }

    #region スワップ設定

    /// <summary>
    /// カード入れ替え
    /// </summary>
    /// <param name="setIndex"></param>
    /// <param name="cardIndex"></param>
    public bool SetCard(int setIndex, int cardIndex)
    {
        // The card is fetched before setIndex is checked, so cardIndex must name an existing
        // collection card.
        CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(cardIndex);

        if (setIndex < 0 || setIndex >= DeckInfo.Capacity) return false;

        int index = GetDeckIndex(card.UniqueCardID);

        // The card is already in the requested slot, so isUpdate is left unchanged.
        if (index == setIndex) return true;

        isUpdate = true;

        // このdeck中にないカード.
        if (index == DeckInfo.InvalidId)
        {
            // このリスト数よりも指定値が大きい場合は消して、最後尾に入れる.
            if (setIndex < DeckNum)
            {
                // The card occupying the slot leaves the deck and the new card takes its place.
                m_Card.RemoveAt(setIndex);
                m_Card.Insert(setIndex, card);
            }
            else
            {
                // A slot past the end appends, so the card lands at DeckNum rather than setIndex.
                // Example: with 6 cards and setIndex 8, it ends up at index 6.
                m_Card.Add(card);
            }

            return true;
        }

        // このリスト数よりも指定値が大きい場合は消して、最後尾に入れる.
        if (setIndex >= DeckNum)
        {
            // The card is already in the deck, so it is moved to the end instead of being
            // duplicated.
            m_Card.RemoveAt(index);
            m_Card.Add(card);

            return true;
        }

        // このリスト中にあるので交換.
        SwapCard(setIndex, index);

        return true;
    }

    /// <summary>
    /// swapする
    /// </summary>
    /// <param name="swap1"></param>
    /// <param name="swap2"></param>
    public void SwapCard(int swap1, int swap2)
    {
        // Both indexes are deck positions. Equal indexes return without flagging isUpdate.
        if (swap1 == swap2) return;

        CardInfo temp = m_Card[swap1];
        m_Card[swap1] = m_Card[swap2];
        m_Card[swap2] = temp;

        isUpdate = true;
    }

    #endregion

    #region デバッグ

    /// <summary>
    /// デバッグ出力
    /// </summary>
    public void Dump()
    {
        // Builds one line per card: a two-digit slot, the unique ID and the base card name.
        var str = "[" + GetType() + "]" + "\n";

        for (int i = 0; i < DeckNum; i++)
        {
            CardInfo card = m_Card[i];
            str += "[" + i.ToString("00") + "] => " + "[Id : " + card.UniqueCardID + "]" + ", " + card.BaseCard.Name + "\n";
        }
    }
    #endregion

    public void RemoveCardByIndex(int index)
    {
        if (m_Card.Count <= index)
        {
            return;
        }

        m_Card.RemoveAt(index);
        isUpdate = true;
    }

    /// <summary>
    /// FindIndex returns -1 when there is no match, which equals InvalidId, and SetCard relies on
    /// that.
    /// </summary>
    private int GetDeckIndex(int uniqueId)
    {
        return m_Card.FindIndex(
            delegate(CardInfo obj)
            {
                return (obj.UniqueCardID == uniqueId);
            }
        );
    }

	/// <summary>
    /// Deck中の位置を返します
    /// </summary>
    /// <param name="card"></param>
    /// <returns></returns>
    public int SeekCard(CardInfo card)
    {
        return GetDeckIndex(card.UniqueCardID);
    }

    /// <summary>
    /// 指定cardがDeck中にあるか
    /// </summary>
    /// <param name="other"></param>
    public bool IsFindCard(CardInfo other)
    {
        return !(GetDeckIndex(other.UniqueCardID) == -1);
    }

    /// <summary>
    /// カード削除
    /// </summary>
    /// <param name="uniqueId"></param>
    public void RemoveCard(int uniqueId)
    {
        // Unlike RemoveCardByIndex, this leaves isUpdate unchanged.
        int index = GetDeckIndex(uniqueId);
        if (index != -1)
        {
            m_Card.RemoveAt(index);
        }
    }

    // 更新　8/1~サーバ側追加処理を実装しないので使用不能.
    public void UpdateDeck()
    {
    }

    // PlayerInfoCardIndexに合わせる
    public void SynchroPlayerCardIndex()
    {
    }

    public void UpdateFrom(ZALDENEX.Net.RocDeck ro)
    {
        if (ro == null)
        {
            return;
        }

        // A null server deck or list leaves the current cards untouched. Only a present list
        // clears and rebuilds.
        if (ro.CardIndexList == null)
        {
            return;
        }

        m_Card.Clear();

        foreach (int id in ro.CardIndexList)
        {
            // Each entry is looked up as a card ID. IDs the collection cannot find are skipped.
            CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByID(id);
            if (card != null)
            {
                m_Card.Add(card);
            }
        }

        Dump();
    }

    /// <summary>
    /// Unlike CardIdx, this returns exactly DeckNum entries with no padding.
    /// </summary>
    public int[] GetCardIDAry()
    {
        int[] idArray = new int[m_Card.Count];
        for (int index = 0; index < m_Card.Count; index++)
        {
            idArray[index] = m_Card[index].UniqueCardID;
        }

        return idArray;
    }

    public int GetDeckAttackAverage()
    {
        if (DeckNum == 0)
        {
            return 0;
        }

        int attackPower = 0;
        List<CardInfo> cardList = GetCardList();
        foreach (CardInfo each in cardList)
        {
            attackPower += each.Atk;
        }

        // This is integer division with truncation. Example: Atk values 10, 20 and 25 give 55 / 3
        // = 18. The divisor is DeckNum, not the length of the filtered list.
        return attackPower / DeckNum;
    }

    #region deck情報取得
    public CardInfo GetCardByIdx(int deckIdx)
    {
        if (deckIdx < m_Card.Count)
        {
            // Returns the collection's current CardInfo for that unique ID rather than the stored
            // reference, so this can be null if the card is gone.
            return GameMng.Inst.PlayerInfo.Card.GetCardByID(m_Card[deckIdx].UniqueCardID);
        }

        return null;
    }

    private List<CardInfo> GetCardList()
    {
        List<CardInfo> retList = new List<CardInfo>();
        CardInfo card = null;

        for (int index = 0; index < m_Card.Count; index++)
        {
            card = this.GetCardByIdx(index);
            if (card != null)
            {
                retList.Add(card);
            }
        }

        return retList;
    }
    #endregion

}
