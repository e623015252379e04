/*
 * Keeps the player's equipment items in a list keyed by EquipIndex and wraps the network requests
 * that change them. Init must run first to create the list. Server results arrive through the
 * UpdateFrom overloads, which update the entry with a matching EquipIndex or add a new one,
 * replace the whole list, or remove entries. Removing an item also calls the card collection's
 * PurgeEquip so the card drops it. Each request method offers a retry through ConnectRetryCheck
 * after a failure and reports the outcome through didEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDENEX.Net;

public class PlayerEquipInfo
{
	private List<EquipInfo> m_EquipInfoList;

	public PlayerEquipInfo()
	{
	}

	public EquipInfo[] EquipItems
	{
		get { return m_EquipInfoList.ToArray(); }
	}

	public int EquipItemsCount
	{
		get { return m_EquipInfoList.Count; }
	}

	public bool IsLimitEquipItems
	{
		get
		{
			// The list counts as full at 500 items or more.
			return m_EquipInfoList.Count >= 500;
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		m_EquipInfoList = new List<EquipInfo>();
	}

	/// <summary>
	/// 破棄（Dispose）
	/// </summary>
	public void Dispose()
	{
		// After Dispose the list is null, so Init must run again before reuse.
		m_EquipInfoList.Clear();
		m_EquipInfoList = null;
	}

	/// <summary>
	/// 装着状態のSwitch装備.
	/// </summary>
	public void UpdateEquippedCard(EquipInfo equip)
	{
		// Copies only the equipped flag and card index of the passed object into the stored entry
		// with the same EquipIndex; an unknown index is ignored.
		EquipInfo find = m_EquipInfoList.Find(item => item.EquipIndex == equip.EquipIndex);
		if (find != null)
		{
			find.UpdateEquippedCard(equip.IsEquippedCard, equip.EquippedCardIndex);
		}
	}

	/// <summary>
	/// 読まれたフラグ
	/// </summary>
	/// <param name="equip"></param>
	public void SetRead(EquipInfo equip)
	{
		SetRead(equip.EquipIndex);
	}

	public void SetRead(int equipIndex)
	{
		EquipInfo find = m_EquipInfoList.Find(item => item.EquipIndex == equipIndex);
		if (find != null)
		{
			find.SetRead();
		}
	}

	/// <summary>
	/// お気に入りの更新.
	/// </summary>
	/// <param name="equip"></param>
	public void Favorite(EquipInfo equip)
	{
		Favorite(equip.EquipIndex);
	}

	public void Favorite(int equipIndex)
	{
		EquipInfo find = m_EquipInfoList.Find(item => item.EquipIndex == equipIndex);
		if (find != null)
		{
			find.UpdateFavorite();
		}
	}

	// 指定したカードIDの強化アイテムを強制的に削除(装備解除)する.
	public void ForcePurgeEquipByCardUID(int CardUID)
	{
		// Find returns only the first item equipped to that card, so only that item is reset, with
		// card index -1.
		EquipInfo find = m_EquipInfoList.Find(i => i.IsEquippedCard && i.EquippedCardIndex == CardUID );
		if (find != null)
		{
			find.ForceUpdateEquippedCardWithRoc(false,-1);
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	public void UpdateFrom(RocEquip rocEquip)
	{
		// An existing entry is updated with false as the second argument; otherwise a new
		// EquipInfo is appended.
		EquipInfo find = m_EquipInfoList.Find(item => item.EquipIndex == rocEquip.EquipIndex);
		if (find != null)
		{
			find.UpdateFrom(rocEquip, false);
			return;
		}
		AddEquip(new EquipInfo(rocEquip));
	}

	/// <summary>
	/// 更新(リスト).
	/// </summary>
	public void UpdateFrom(RocEquipList rocEquipList, bool isRemove)
	{
		if (isRemove)
		{
			rmUpdateFrom(rocEquipList);
			return;
		}
		// Without isRemove the list is cleared and rebuilt from the response, which drops any item
		// the response does not contain.
		m_EquipInfoList.Clear();
		for (int i = 0; i < rocEquipList.EquipList.Length; ++i)
		{
			AddEquip(new EquipInfo(rocEquipList.EquipList[i]));
		}
	}
	// 更新(削除用、リスト).
	private void rmUpdateFrom(RocEquip ro)
	{
		// A temporary EquipInfo is built from the server record to get its index and equipped
		// card; that same object, not the removed list entry, is then passed to PurgeEquip.
		EquipInfo rmEquip = new EquipInfo(ro);
		int index = m_EquipInfoList.FindIndex(info => info.EquipIndex == rmEquip.EquipIndex);

		if(index == -1)
		{
			return;
		}

		m_EquipInfoList.RemoveAt(index);

		// 削除した情報に装着情報があった場合、解除する。
		GameMng.Inst.PlayerInfo.Card.PurgeEquip(rmEquip);
	}

	private void rmUpdateFrom(RocEquipList roList)
	{
		foreach (RocEquip re in roList.EquipList)
		{
			rmUpdateFrom(re);
		}
	}

	/// <summary>
	/// 更新(合成).
	/// </summary>
	public void UpdateFrom(RocEquipLevelup rocEquipLevelup)
	{
		// Base items are updated first, then level-up kit counts are applied, then sacrificed
		// items are removed along with their card links, and finally the player values are
		// updated.
		UpdateFrom(rocEquipLevelup.BaseEquipList);

		foreach (RocValueInfo valueInfo in rocEquipLevelup.LevelupKit)
		{
			// Each kit entry updates the player's item values, not this list.
			GameMng.Inst.PlayerInfo.Value.Item.UpdateFrom(valueInfo);
		}

		foreach (RocEquip re in rocEquipLevelup.SacrificeEquipList)
		{
			rmUpdateFrom(re);
		}	

		GameMng.Inst.PlayerInfo.Value.UpdateFrom(rocEquipLevelup);
	}

	/// <summary>
	/// 更新.
	/// </summary>
	public void UpdateFrom(RocEquip[] rocEquips)
	{
		// A null array is ignored, so each wrapper below can pass its list without checking it.
		if (rocEquips == null)
		{
			return;
		}

		foreach (RocEquip rocEquip in rocEquips)
		{
			UpdateFrom(rocEquip);
		}
	}

	/// <summary>
	/// 更新. (カードの換装(スクラッチ得たアイテム情報更新))
	/// </summary>
	public void UpdateFrom(RocCardScrap rocCardScrap)
	{
		UpdateFrom(rocCardScrap.EquipList);
	}

	/// <summary>
	/// 更正.(さっき装備した情報 + 
	/// </summary>
	public void UpdateFrom(RocCardEquip rocCardEquip)
	{
		UpdateFrom(rocCardEquip.EquipList);
		UpdateFrom(rocCardEquip.AnotherEquipList);
	}

	public void UpdateFrom(RocMissionStep rocMissionStep)
	{
		UpdateFrom(rocMissionStep.EquipList);
	}

	/// <summary>
	/// 指定したIndexの強化アイテム.
	/// </summary>
	/// <param name="equipIndex"></param>
	/// <returns></returns>
	public EquipInfo GetEquipByIndex(int equipIndex)
	{
		// Returns null when no item has that index.
		return m_EquipInfoList.Find(i => i.EquipIndex == equipIndex);
	}

	#region 合成チュートリアル

	/// <summary>
	/// 合成チュートリアルが必要になるかを判定.
	/// </summary>
	public bool IsEnabledEquipMixTutorial()
	{
		bool isShow = false;

		// The tutorial is offered only when its first-time flag is unset, the player level is at
		// least this restriction, at least one item exists, and not every item is a fusion
		// sacrifice; for example, 3 items that are all sacrifices give false.
		int nShowLimitLevel = GameMng.Inst.GetRestriction(LevelDefine.RESTRICTION_ID_EQ_MIXING_LV_MIN);
		// フィルターオブジェクトを作成
		System.Predicate<EquipInfo> filterObj = i =>
										 										{
			// The predicate keeps the items whose IsFusionSacrifice is true.
			bool temp = true;		// 「合成素材かどうか」をセットする。（解析時に警告が出ないためにこのようなやり方で）
			return i.IsFusionSacrifice == temp;
			};
		// フィルターオブジェクトにより抽出
		List<EquipInfo> sacrificeEquiplist = m_EquipInfoList.FindAll(filterObj);

		// 合成チュートリアルが時間とフラグでOKか？
		isShow = ! ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.EquipGearMixing_First);
		// レベルが出すレベル以上か？
		isShow &= (GameMng.Inst.PlayerInfo.Level >= nShowLimitLevel);
		//　強化装備個数が0個じゃないか？
		isShow &= (EquipItemsCount > 0);
		// すべての装備が合成素材では無いか？
		isShow &= (sacrificeEquiplist.Count != EquipItemsCount);

		return isShow;
	}
	#endregion

	#region 強化アイテムリスト関連

	public void ReqEquipGetList(System.Action<bool> didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipGetList((bool success)=>
		{
			// On failure the user is asked whether to retry; accepting reissues the same request
			// recursively with the same didEnd, so didEnd is called only after the last attempt.
			if (!success)
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2)=>
				{
					if (success2)
					{
						ReqEquipGetList(didEnd);
					}
					else
					{
						didEnd(false);
					}
				});
				return;
			}

			didEnd(success);
		});
	}

	private void ReqEquipDispose(int[] equipIndexList, System.Action<bool> didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipDispose(equipIndexList , (bool success)=>
		{
			if ( !success )
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2)=>{
					if (success2)
					{
						ReqEquipDispose(equipIndexList , didEnd);
					}else
					{
						didEnd (false);
					}
				});
				return;
			}

			didEnd(success);

		});
	}

	public void RequestRemove(EquipInfo[] equips , System.Action<bool> didEnd)
	{
		// An empty array reports success without sending any request.
		if (equips.Length<= 0)
		{
			if(didEnd != null)didEnd(true);
			return;
		}

		var equipIndexList =new int[equips.Length];
		for (int i = 0; i < equips.Length; ++i)
		{
			equipIndexList[i] = equips[i].EquipIndex;
		}
		ReqEquipDispose(equipIndexList , didEnd);
	}

	public void ReqEquipLevelUp(EquipInfo.MixingReqInfo info , System.Action<bool> didEnd)
	{
		// The kit, money and count for the request come from the cost that MixingReqInfo computes.
		EquipInfo.MixingCost cost = info.GetCost();
		ReqEquipLevelUp(info.BaseIndex ,  cost.useKitId , info.MaterialIndexes , cost.useMoney , cost.mixingNum , didEnd );
	}

	private void ReqEquipLevelUp(int equipIndex, int levelKitItemID, int[] sacrificeEquipIndexList, int needGP , int execLevelupNum ,System.Action<bool> didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestLevelup(equipIndex , levelKitItemID , sacrificeEquipIndexList , needGP, execLevelupNum ,(bool success)=>
		{
			if ( !success )
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2)=>{
					if (success2)
					{
						ReqEquipLevelUp(equipIndex , levelKitItemID , sacrificeEquipIndexList  , needGP, execLevelupNum ,didEnd);
					}else
					{
						didEnd (false);
					}
				});
				return;
			}

			didEnd(success);
		});
	}

	public void ReqReading(System.Action<bool> didEnd)
	{
		// Collects the EquipIndex of each item whose IsRead() is true; if there are none,
		// didEnd(true) is called without a request.
		int[] readingIndexList = GetReadingList();

		if (readingIndexList.Length == 0)
		{
			didEnd(true);
			return;
		}

		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipIsNew(readingIndexList, (bool success)=>
		{
			if (!success)
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2)=>
				{
					if (success2)
					{
						// If the user declines the retry, didEnd reports failure, as with
						// the list, discard and level-up requests.
						ReqReading(didEnd);
					}
					else
					{
						didEnd(false);
					}
				}
				);
				return;
			}
			
			didEnd(success);
		});
	}

	public void ReqFavorite(System.Action<bool> didEnd)
	{
		// Works like ReqReading, but sends the items whose IsFavoriteDiff() is true.
		int[] favoriteList = GetFavoriteList();
		
		if (favoriteList.Length == 0)
		{
			didEnd(true);
			return;
		}
		
		ZALDENEXNetManager.SharedInstance.NetAPI.Equip.RequestEquipFavorite(favoriteList, (bool success)=>
		{
			if (!success)
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2)=>
				{
					if (success2)
					{
						// Same as ReqReading: declining the retry reports failure to didEnd.
						ReqFavorite(didEnd);
					}
					else
					{
						didEnd(false);
					}
				}
				);
				return;
			}
			
			didEnd(success);
		});
	}

	private void AddEquip(EquipInfo addEquip)
	{
		// Appends without checking for an existing EquipIndex; the update paths look the index up
		// first.
		m_EquipInfoList.Add(addEquip);
	}

	private void AddEquip(EquipInfo[] addEquipArray)
	{
		for (int i = 0; i < addEquipArray.Length; ++i)
		{
			AddEquip(addEquipArray[i]);
		}
	}

	private int[] GetReadingList()
	{
		List<int> readingIndexList = new List<int>();
		
		for (int i = 0; i < m_EquipInfoList.Count; ++i)
		{
			if (m_EquipInfoList[i].IsRead())
			{
				readingIndexList.Add(m_EquipInfoList[i].EquipIndex);
			}
		}
		
		return readingIndexList.ToArray();
	}
	
	private int[] GetFavoriteList()
	{
		List<int> favoriteList = new List<int>();
		
		for (int i = 0; i < m_EquipInfoList.Count; ++i)
		{
			if (m_EquipInfoList[i].IsFavoriteDiff())
			{
				favoriteList.Add(m_EquipInfoList[i].EquipIndex);
			}
		}
		
		return favoriteList.ToArray();
	}

	#endregion
}
