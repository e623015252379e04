/*
 * Keeps the player's owned cards in an array that is reallocated on every add or delete, plus the
 * card cap. Init or Reset must run before any lookup, since the array starts null. Server
 * responses arrive through the UpdateFrom overloads: most pass each RocCard to
 * UpdateFrom(RocCard), which updates the card with the same UniqueCardID in place or appends a new
 * one. Deletions rebuild the array one card shorter, and lookups by ID scan UniqueCardID linearly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDENEX.Net;

public class PlayerCardInfo
{
	private CardInfo[] m_CardAry;

	public PlayerCardInfo()
	{
	}
	public int Num
	{
		get
		{
			return m_CardAry.Length;
		}
	}

	public int MaxCard { get; private set; }

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		Reset();
	}

	/// <summary>
	/// 破棄（Dispose）
	/// </summary>
	public void Dispose()
	{
		if(m_CardAry != null)
		{
			for(int i = 0; i < m_CardAry.Length; ++i)
			{
				m_CardAry[i] = null;
			}
			m_CardAry = null;
		}
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public void Reset()
	{
		// Uses an empty array rather than null so Num and the lookups work when no cards are held.
		m_CardAry = new CardInfo[0];
	}

	/// <summary>
	/// indexからカード情報を取得.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="idx">index.</param>
	public CardInfo GetCardByIdx(int idx)
	{
		if(idx < Num)
		{
			return m_CardAry[idx];
		}
		return null;
	}

	/// <summary>
	/// IDからカード情報を取得.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="idx">UniqueCardID.</param>
	public CardInfo GetCardByID(int id)
	{
		// GetCardIdxById returns the array length when no card matches, which fails the bounds
		// test below and yields null.
		int idx = GetCardIdxById(id);

		if(idx < m_CardAry.Length)
		{
			return m_CardAry[idx];
		}
		return null;
	}

	/// <summary>
	/// IDからカードのIndexを取得.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="idx">UniqueCardID.</param>
	public int GetCardIdxById(int id)
	{
		int idx;
		for( idx = 0; idx < m_CardAry.Length; ++idx)
		{
			if(m_CardAry[idx].UniqueCardID == id)
			{
				break;
			}
		}
		// With no match the loop has run to m_CardAry.Length, so that value means not found; for
		// example, three cards and no match return 3.
		return idx;
	}

	// カードアレイの取得
	public CardInfo[] GetCardAry()
	{
		return m_CardAry;
	}

	// カードアレイの取得(チュートリアル以外)
	private CardInfo[] GetCardAry_Tutorial()
	{
		// Once the tutorial has ended this returns an empty array, so GetCardNum_Tutorial is then
		// 0.
		if (GameMng.Inst.TutorialMng.IsEnd == true)
		{
			return new CardInfo[0];
		}

		// 初期キャラクター情報を取得
		Tm_startup_deck_list[] startupCharaAry = ZALDENEXApp.SharedInstance.ParamManager.GetTmStartupDeckList(0);

		// ソート済みの取得キャラクター情報を取得
		CardInfo[] checkSortList = GetCardAry();

		List<CardInfo> checkList = new List<CardInfo>();
		// Copies the cards into a list so the removals below leave m_CardAry untouched.
		foreach (CardInfo info in checkSortList)
		{
			checkList.Add(info);
		}

		// 所持しているキャラのみ対象にする
		foreach (Tm_startup_deck_list tmStarup in startupCharaAry)
		{
			// For each startup deck entry, the first owned card matching IsStartup is found; it is
			// removed only when deck_0 is -1, so entries with another deck_0 keep their card in
			// the result.
			int findIdx = checkList.FindIndex(info => tmStarup.IsStartup(info));
			if (findIdx == -1)
			{
				continue;
			}

			// 現在はフィールドのみ確認するで良いかなー、将来的にアリーナを使ったチュートリアルになるとNG
			if (tmStarup.deck_0 != -1)
			{
				continue;
			}

			checkList.RemoveAt(findIdx);
		}

		// 抽出データを返却
		return checkList.ToArray();
	}

	// チュートリアルカード数
	public int GetCardNum_Tutorial()
	{
		CardInfo[] waitInfoAry = GetCardAry_Tutorial();
		return waitInfoAry.Length;
	}

	/// <summary>
	/// カードの追加.
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="cardData">追加するカード.</param>
	public void Add(CardInfo cardData)
	{
		Add(new CardInfo[] { cardData });
	}

	/// <summary>
	/// カードの追加
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="addCardAry">追加するカードのリスト.</param>
	public void Add(CardInfo[] addCardAry)
	{
		CardInfo[] tmpArray = m_CardAry;
		// Grows by reallocating: with 3 cards held and 2 added, the new array holds 5, with the
		// old cards at 0 to 2 and the added ones at 3 and 4.
		m_CardAry = new CardInfo[tmpArray.Length + addCardAry.Length];

		tmpArray.CopyTo(m_CardAry, 0);
		addCardAry.CopyTo(m_CardAry, tmpArray.Length);
	}

	// カードの追加(RocCard用)
	public void Add( RocCard rocCard )
	{
		Add( CardInfo.CreateCard( rocCard ) );
	}

	/// <summary>
	/// デッキ情報内装備情報を除去する。
	/// </summary>
	public void PurgeEquip(EquipInfo equip)
	{
		if(equip == null || !equip.IsEquippedCard)
		{
			return;
		}
		// The equipment's EquippedCardIndex is looked up as a card UniqueCardID; if no card has
		// it, nothing changes.
		CardInfo cdinfo = GetCardByID(equip.EquippedCardIndex);
		if(cdinfo == null)
		{
			return;
		}
		cdinfo.PurgeEquip(equip);
	}

	public void UpdateFrom(RocPlayerSync rocPlayerSync)
	{
		MaxCard = rocPlayerSync.MaxCard;
	}

	/// <summary>
	/// データ情報取得して更新.
	/// </summary>
	public void UpdateFrom(RocCardList ro)
	{
		if (ro.CardList != null)
		{
			// Replaces the whole array with fresh CardInfo objects, so CardInfo instances taken
			// earlier are no longer the ones held here.
			m_CardAry = new CardInfo[ro.CardList.Length];
			for(int i = 0; i < m_CardAry.Length; ++i)
			{
				m_CardAry[i] = CardInfo.CreateCard(ro.CardList[i]);
			}
		}
		else
		{
			m_CardAry= new CardInfo[0];
		}
	}

	public void UpdateFrom(RocCardFusion rocCardFusion)
	{
		// The base card is updated or added first, then every sacrificed card ID is deleted.
		UpdateFrom(rocCardFusion.BaseCard[0]);	// 補助カードは固定で１枚取得可能
		DeleteCardByIDAry(rocCardFusion.SacrificeCardIndexList);
	}

	// 所持カード情報の更新(RocCard指定)
	public void UpdateFrom( RocCard rocCard )
	{
		// 元々所持しているカードの場合、所持情報の更新
		foreach( CardInfo cardInfo in m_CardAry )
		{
			if( cardInfo.UniqueCardID == rocCard.Index )
			{
				cardInfo.UpdateFrom( rocCard );
				return;
			}
		}

		Add( rocCard );
	}
	// 所持カード情報の更新(RocPresentGain用)
	public void UpdateFrom( RocPresentGain rocPresentGain)
	{
		foreach( RocCard rocCard in rocPresentGain.CardList )
		{
			UpdateFrom( rocCard );
		}
	}

	public void UpdateFrom(RocHuntEnd rocHuntEnd)
	{
		// Appends each card directly, without the UniqueCardID check that the other handlers get
		// through UpdateFrom(RocCard).
		foreach(RocCard rocCard in rocHuntEnd.CardList)
		{
			Add(rocCard);
		}
	}

	public void UpdateFrom(RocMissionStep rocMissionStep)
	{
		foreach(RocCard rocCard in rocMissionStep.CardList)
		{
			UpdateFrom(rocCard);
		}
		MaxCard = rocMissionStep.NowMaxCard;
	}

    public void UpdateFrom(RocQuestGainBonus rocQuestGainBonus)
    {
        DeleteCardByIDAry(rocQuestGainBonus.DisposeList);
    }
    
	public void UpdateFrom(RocValueInfo rocValueInfo)
	{
		if (rocValueInfo == null)
		{
			return;
		}

		// 所持最大数
		if (rocValueInfo.Type == 11)
		{
			MaxCard = rocValueInfo.NowValue;
			return;
		}

		// Only types 11 and 1 are handled; a type 1 entry deletes the card whose UniqueCardID
		// equals ItemIndex when NowValue is 0, and all other types are ignored.
		if (rocValueInfo.Type != 1)
		{
			return;
		}

		// 廃棄したアイテムだった場合削除
		if (rocValueInfo.NowValue == 0)
		{
			DeleteCard(rocValueInfo.ItemIndex);
		}
	}

	public void UpdateFrom(RocCardAbilityReset rocCardAbilityReset)
	{
		UpdateFrom( rocCardAbilityReset.BaseCard[0] );
	}

	public void UpdateFrom(RocCardScrap rocCardScrap)
	{
		foreach (RocCard rocCard in rocCardScrap.CardList)
		{
			UpdateFrom(rocCard);
		}		
	}

	public void UpdateFrom(RocCardEquip rocCardEquip)
	{
		foreach (RocCard rocCard in rocCardEquip.CardList)
		{
			UpdateFrom(rocCard);
		}

		foreach (RocCard rocCard in rocCardEquip.AnotherCardList)
		{
			UpdateFrom(rocCard);
		}
	}

	// カードを削除
	private void DeleteCard(int cardID)
	{
		int searchIdx = 0;
		for (; searchIdx < m_CardAry.Length; ++searchIdx)
		{
			if (m_CardAry[searchIdx].UniqueCardID == cardID)
			{
				break;
			}
		}
		if(searchIdx == m_CardAry.Length)
		{
			// 該当なし
			return;
		}

		// Builds a copy one shorter: with four cards and a match at index 1, index 0 is copied
		// directly and new indexes 1 and 2 take old indexes 2 and 3.
		CardInfo[] tmpCardData = new CardInfo[m_CardAry.Length -1];
		if(tmpCardData.Length == 0)
		{
			return;
		}

		int cntIdx = 0;
		for (; cntIdx < searchIdx; ++cntIdx)
		{
			tmpCardData[cntIdx] = m_CardAry[cntIdx];
		}

		for (; cntIdx < tmpCardData.Length; ++cntIdx)
		{
			tmpCardData[cntIdx] = m_CardAry[cntIdx+1];
		}

		m_CardAry = tmpCardData;
	}

	// カード配列でカードを削除
	private void DeleteCardByIDAry(int[] cardIDAry)
	{
		// A null list is ignored; each ID is deleted on its own, so an ID that matches no card is
		// skipped.
		if (cardIDAry == null)
			return;

		for(int i = 0;i < cardIDAry.Length;++i)
		{
			DeleteCard(cardIDAry[i]);
		}
	}
}
