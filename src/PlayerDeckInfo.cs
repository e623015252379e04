/*
 * Holds the player's two decks, field and arena, in a two-slot array addressed through fixed
 * indexes 0 and 1. Init must run first to allocate the slots and fill both with default decks.
 * Removing a card takes it out of both decks. CheckFrom rebuilds a deck from card-list data only
 * when that deck has not been edited locally and the global player deck's UpdateType names it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDENEX.Net;

public class PlayerDeckInfo
{
	private DeckInfo[] m_Deck;
	/// <summary>
	/// Left at its default of 0, so the field deck uses slot 0 and the arena deck slot 1.
	/// </summary>
	private int m_deckIndexField;
	private int m_maxDeckNum = 2;	// 最大デッキ数
	private int m_deckIndexArena = 1;

	public enum EDeckType
	{
		eField,		// フィールドデッキ
		eArena,		// アリーナデッキ
		eNum,
	}

	public PlayerDeckInfo()
	{
	}

	public DeckInfo FieldDeck
	{
		get
		{
			return m_Deck[m_deckIndexField];
		}
		set
		{
			SetDeck(m_deckIndexField, ref value);
		}
	}

	public DeckInfo ArenaDeck
	{
		get
		{
			return m_Deck[m_deckIndexArena];
		}
		set
		{
			SetDeck(m_deckIndexArena, ref value);
		}
	}

	// 更新されたデッキタイプ.
	public EDeckType UpdateType {private get; set; }

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		m_Deck = new DeckInfo[m_maxDeckNum];

		// 初期化は両方デフォルト 
		DeckInfo tmpfieldDeck = DeckInfo.NewData(0);
		DeckInfo tmpArenaDeck = DeckInfo.NewData(1);

		SetDeck(m_deckIndexField, ref tmpfieldDeck);
		SetDeck(m_deckIndexArena, ref tmpArenaDeck);
	}

	/// <summary>
	/// 破棄（Dispose）
	/// </summary>
	public void Dispose()
	{
		if(m_Deck != null)
		{
			for(int i = 0; i < m_Deck.Length; ++i)
			{
				if(m_Deck[i] != null)
				{
					m_Deck[i].Dispose();
					m_Deck[i] = null;
				}
			}
			m_Deck = null;
		}
	}

	/// <summary>
	/// デッキタイプから取得.
	/// </summary>
	/// <param name="type">取得するデッキタイプ.</param>
	/// <returns>デッキ情報.</returns>
	public DeckInfo GetDeckByType(EDeckType type)
	{
		int index = getIndexByType(type);
		return m_Deck[index];
	}

	/// <summary>
	/// 指定デッキタイプに情報を入れる.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="data">Data.</param>
	public void SetDeckByType(EDeckType type, DeckInfo data)
	{
		int index = getIndexByType(type);
		// Unlike the property setters, this stores a null as given instead of substituting an
		// empty DeckInfo.
		m_Deck[index] = data;
	}

	// デッキタイプからIndexを取得
	public int getIndexByType(EDeckType type)
	{
		switch (type)
		{
			case EDeckType.eField:
				return m_deckIndexField;
			case EDeckType.eArena:
				return m_deckIndexArena;
			default:
				// Any value other than eField or eArena, including eNum, maps to -1.
				return -1;
		}
	}

	/// <summary>
	/// デッキ情報をセット.
	/// </summary>
	/// <param name="index">デッキIndex.</param>
	/// <param name="deck">デッキ情報. Nullの場合は、0件デッキで初期化する。</param>
	private void SetDeck(int index, ref DeckInfo deck)
	{
		// A null deck becomes an empty DeckInfo, so FieldDeck and ArenaDeck stay non-null after
		// assignment through them.
		if(deck == null)
		{
			m_Deck[index] = new DeckInfo();
			return;
		}
		m_Deck[index] = deck;
	}
	public void Dump()
	{
	}

	public bool IsFindInDeck(CardInfo info)
	{
		if(FieldDeck.IsFindCard(info))
		{
			return true;
		}
		else if(ArenaDeck.IsFindCard(info))
		{
			return true;
		}
		return false;
	}

	// カード削除時に編成カードを回収
	private void RemoveCard(int uniqueCardId)
	{
		// arena側の方が情報は最新なので先に回収
		ArenaDeck.RemoveCard(uniqueCardId);
		// Each deck is refreshed right after its own removal.
		ArenaDeck.UpdateDeck();

		FieldDeck.RemoveCard(uniqueCardId);
		FieldDeck.UpdateDeck();
	}

	// デッキカード情報の更新
	public void UpdateDeckIndex()
	{
		ArenaDeck.SynchroPlayerCardIndex();
		FieldDeck.SynchroPlayerCardIndex();
	}
	//自動編成
	public bool AutoGenerate()
	{
		if (TutorialMng.Inst.IsEnd == false)
		{
			return false;
		}
		bool add = false;
		int deckNum = FieldDeck.DeckNum;
		// The field deck is rebuilt from its current card indexes and size; if the new deck holds
		// more cards, it is flagged as updated and true is returned.
		FieldDeck = DeckInfo.NewData(FieldDeck.CardIdx, FieldDeck.DeckNum);
		if (deckNum < FieldDeck.DeckNum)
		{
			add = true;
			FieldDeck.isUpdate = true;
		}
		return add;
	}
	// ガチャ実行裏でカード情報を受け取っているため、デッキ情報が反映されてないことがある。
	// ガチャ情報に入っているデッキを情報で、デッキの更新（デッキ情報の更新を行っていない場合のみ）
	public void CheckFrom(RocCardList rocCardList)
	{
		if (rocCardList == null || m_Deck == null)
		{
			return;
		}

		List<RocCard> fildCardList = new List<RocCard>();
		List<RocCard> arenaCardList = new List<RocCard>();

		foreach (RocCard rocCard in rocCardList.CardList)
		{
			// A deck flagged isUpdate collects no cards here and is skipped again below, so local
			// edits are not overwritten.
			if (!FieldDeck.isUpdate &&  rocCard.DeckField > 0)
			{
				fildCardList.Add(rocCard);
			}
			if (!ArenaDeck.isUpdate && rocCard.DeckColosseum > 0)
			{
				arenaCardList.Add(rocCard);
			}
		}

		// Sorts by position ascending, so positions 3, 1, 2 become 1, 2, 3 and the rebuilt deck
		// follows the server order; equal positions compare as 0.
		fildCardList.Sort((x,y) =>
		{
			if(x.DeckFieldPosition == y.DeckFieldPosition)
			{
				return 0;
			}
			return x.DeckFieldPosition < y.DeckFieldPosition ? -1 : 1;
		});

		arenaCardList.Sort((x,y) =>
		{
			if(x.DeckColosseumPosition == y.DeckColosseumPosition)
			{
				return 0;
			}
			return x.DeckColosseumPosition < y.DeckColosseumPosition ? -1 : 1;
		});

		// UpdateType is read from GameMng.Inst.PlayerInfo.Deck rather than from this instance, and
		// only the deck it names is replaced.
		if (!FieldDeck.isUpdate && fildCardList.Count > 0  && GameMng.Inst.PlayerInfo.Deck.UpdateType == EDeckType.eField)
		{
			CardInfo[] tmp = new CardInfo[fildCardList.Count];
			for (int i = 0; i < fildCardList.Count; ++i)
			{
				tmp[i] = CardInfo.CreateCard(fildCardList[i]);
			}
			FieldDeck = new DeckInfo(tmp);
		}

		if (!ArenaDeck.isUpdate && arenaCardList.Count > 0 && GameMng.Inst.PlayerInfo.Deck.UpdateType == EDeckType.eArena)
		{
			CardInfo[] tmp = new CardInfo[arenaCardList.Count];
			for (int i = 0; i < arenaCardList.Count; ++i)
			{
				tmp[i] = CardInfo.CreateCard(arenaCardList[i]);
			}
			ArenaDeck = new DeckInfo(tmp);
		}
		fildCardList.Clear();
		arenaCardList.Clear();
	}

	/// <summary>
	/// クエストクリア報酬.
	/// </summary>
	/// <param name="rocQuestGainBonus">粗クエストクリア情報.</param>
	public void UpdateFrom(RocQuestGainBonus rocQuestGainBonus)
	{
		foreach (int cardId in rocQuestGainBonus.DisposeList)
		{
			RemoveCard(cardId);
		}
	}

	public void UpdateFrom(RocDeckList rocDeckList)
	{
		foreach(var rocDeck in rocDeckList.DeckList)
		{
			// Deck entries whose Index is at or above m_maxDeckNum are skipped.
			if (rocDeck.Index < m_maxDeckNum)
			{
				m_Deck[rocDeck.Index].UpdateFrom(rocDeck);
			}
		}
	}
}
