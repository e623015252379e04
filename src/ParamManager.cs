/*
 * Loads every parameter table at startup, one at a time, and answers lookups against the loaded
 * tables. BootLoad records the progress tracker and the completion callback, sets a countdown to
 * the number of ParamName values, and starts BootLoadEx. BootLoadEx turns the countdown into the
 * index of the next table and calls that loader's Load. DidLoadComplete then lowers the countdown
 * and either starts the next loader or, at zero, drops the tracker and reports success; a loader
 * error ends the chain and reports failure through the same callback. The remaining methods fetch
 * a table through GetParam and filter its items with Array.Find (first match in table order, or
 * null) or Array.FindAll (every match in table order, possibly empty); a few also sort,
 * deduplicate or pick the highest qualifying row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDENEX.Net;
using UnityEngine;

public class ParamManager : ParamManagerBase
{
    /// <summary>
    /// Walks the ParamName enum rather than the table's entries, so it expects each enum value to
    /// have a loader in m_loaderTable.
    /// </summary>
    public override void ClearLoaclCacheAll()
    {
        foreach (ParamName item in System.Enum.GetValues(typeof(ParamName)))
        {
            m_loaderTable[item].ClearLocalCache();
        }
    }

    /// <summary>
    /// Clears only the loaders whose ParamName maps to the given VersionType through
    /// GetVersionType; loaders of other version types keep their cache.
    /// </summary>
    public override void ClearLocalCache(VersionType type)
    {
        foreach (var loader in m_loaderTable)
        {
            if(loader.Key.GetVersionType() == type)
            {
                loader.Value.ClearLocalCache();
            }
        }
    }

    /// <summary>
    /// Counts the loaders that report no existing cache and adds that count to the tracker's
    /// needed-download total in a single call; when every cache is present it adds 0.
    /// </summary>
    public override void CheckDownloadingNum(DownloadingProgessData progressData)
    {
        int num = 0;
        foreach (ParamName item in System.Enum.GetValues(typeof(ParamName)))
        {
            if (!m_loaderTable[item].IsExistCache())
            {
                num++;
            }
        }
        progressData.AddNeedDownlaodNum(num);
    }


    /// <summary>
    /// 起動時にパラメータを読み込みます
    /// </summary>
    public override void BootLoad(DownloadingProgessData progressData, Action<bool> loadComplete)
    {
		// These fields are shared with BootLoadEx and DidLoadComplete, and the download delegate
		// reads m_progressData later, so they must be set before the first Load starts.
		m_progressData = progressData;
		var paramTypes = (ParamName[])System.Enum.GetValues(typeof(ParamName));
        m_didLoadComplete = loadComplete;
        // The countdown starts at the number of tables and BootLoadEx derives its index from it,
        // so with 3 tables the count goes 3, 2, 1 and loads indices 0, 1, 2 in enum order.
        m_loadEndCount = paramTypes.Length;
        BootLoadEx();
    }

    /// <summary>
    /// 起動時に読み込む処理
    /// </summary>
    private void BootLoadEx()
    {
        // Stops the chain once the countdown has gone negative.
        if (m_loadEndCount < 0)
        {
            return;
        }

        var paramTypes = (ParamName[])System.Enum.GetValues(typeof(ParamName));
        // Index is Length minus countdown: with 5 tables and a countdown of 2 this picks
        // paramTypes[3], the fourth table in enum order.
        var target = paramTypes[paramTypes.Length - m_loadEndCount];
        var loader = m_loaderTable[target];
        // Each finished download adds one to the tracker's finished count, which pairs with the
        // needed count added by CheckDownloadingNum.
        loader.DidDownloadDelegate = (x) =>
        {
			m_progressData.AddDownloadEndNum(1);
        };
        // Only one loader is started here; the next one is started from DidLoadComplete, so tables
        // load strictly in sequence.
        loader.Load();

    }

    /// <summary>
    /// Receives a finished loader; on success it advances the sequential chain, on error it ends
    /// it.
    /// </summary>
    protected override void DidLoadComplete(ParamFile loader)
    {
        // 読み込み中にエラーが発生した場合はゲームを停止
        if (loader.IsError)
        {
            Debug.LogError("ParamFileError");
            // The callback's bool is true for failure; returning before the decrement leaves the
            // countdown unchanged and starts no further loaders.
            m_didLoadComplete(true);
            return;
        }

        // Each successful table lowers the countdown by one; the chain ends when it reaches 0.
        m_loadEndCount--;
        // After the last table the tracker reference is dropped, Memory.GCCollect runs, and the
        // callback receives false for success.
        if (0 >= m_loadEndCount)
        {
			m_progressData = null;
			Memory.GCCollect();
			// 全部読みこんだ場合は完了コールバックを呼ぶ
            m_didLoadComplete(false);
        }
        else
        {
            // More tables remain, so the next one in enum order is started.
            BootLoadEx();
        }
    }

    #region

    public Tm_startup_deck_list[] GetTmStartupDeckList(int groupid)
	{
		// Every row of the given group in table order; an unknown group gives an empty array.
		var ary = System.Array.FindAll(GetParam<Tm_startup_deck>().items, i => { return i.group == groupid; });
		return ary;
		
	}
	
	public bool CheckStartupDeck(int CardTemplateID)
	{
		// True when any row for the card has both deck_0 and deck_1 set to something other than
		// -1; rows with either slot at -1 do not count.
		var ary = System.Array.Find(GetParam<Tm_startup_deck>().items, i => { return i.card_template_id == CardTemplateID && i.deck_0 != -1 && i.deck_1 != -1; });
		if(ary == null)
		{
			return false;
		}

		return true;
		
	}

    public Tm_item_list GetTmItemList(int id)
    {
        // First row with a matching item_template_id, or null when the item is not defined.
        var item = System.Array.Find(GetParam<Tm_item>().items, i => { return i.item_template_id == id; });
        return item;
    }

    public Tm_item_list[] GetTmItemList(ServerDefine itemType)
    {
        // Compares each row's int type with the enum's underlying value.
        var items = System.Array.FindAll(GetParam<Tm_item>().items, i => { return i.type == (int)itemType; });
        return items;
    }

    /// <summary>
    /// 全部のアイテムのパラメータを呼び出す
    /// </summary>
    public Tm_item_list[] GetTmItemList()
    {
        // Returns the table's items unfiltered.
        return GetParam<Tm_item>().items;
    }

    public Tm_item_name_list GetTmItemNameList(int id)
    {
        // Name rows are keyed by the same item_template_id as GetTmItemList(int).
        var item = System.Array.Find(GetParam<Tm_item_name>().items, i => { return i.item_template_id == id; });
        return item;
    }

    public Tm_mission_floor_list GetTmMissionFloorList(int scenarioID, int floor)
    {
        // Floor bounds are inclusive on both ends: a row with floor_start 1 and floor_end 5
        // matches floors 1 through 5; if ranges overlap, the earlier row wins.
        var list = Array.Find(GetParam<Tm_mission_floor>().items, i => { return i.mission_scenario_id == scenarioID && i.floor_start <= floor && floor <= i.floor_end; });
        return list;
    }

    public Tm_mission_event_room_list GetTmMissionEventRoomList(int scenarioID, int floor, int roomIdx)
    {
        // Scenario, floor and room index must all match; null when that room is not defined.
        var list = Array.Find(GetParam<Tm_mission_event_room>().items, i => { return i.mission_scenario_id == scenarioID && i.floor == floor && i.room_index == roomIdx; });
        return list;
    }

    public Tm_mission_event_room_list[] GetTmMissionEventRoomListAry(int scenarioID, int floor)
    {
        // Every room row on one floor of a scenario, in table order.
        var list = Array.FindAll(GetParam<Tm_mission_event_room>().items, i => { return i.mission_scenario_id == scenarioID && i.floor == floor; });
        return list;
    }

    public Tm_mission_event_room_list[] GetTmMissionEventRoomAllListByScenarioID(int scenarioID)
    {
        // Every room row of the scenario across all floors.
        var list = Array.FindAll(GetParam<Tm_mission_event_room>().items, i => { return i.mission_scenario_id == scenarioID; });
        return list;
    }

    public Tm_mission_event_battle_list GetTmMissionEventBattleList(int battleEventID, int battleIdx)
    {
        // Matches both the battle event id and the battle's index within it.
        var list = Array.Find(GetParam<Tm_mission_event_battle>().items, i => { return i.mission_battle_id == battleEventID && i.battle_index == battleIdx; });
        return list;
    }

    public Tm_mission_event_treasure_list GetTmMissionEventTreasure(int eventTreasureID, int treasureIdx)
    {
        // Matches both the treasure event id and the treasure's index within it.
        var list = Array.Find(GetParam<Tm_mission_event_treasure>().items, i => { return i.mission_treasure_id == eventTreasureID && i.treasure_index == treasureIdx; });
        return list;
    }

    public Tm_mission_reward_debri_list GetTmMissionRewardDebriList(int debriRank, int debriIndex)
    {
        // Matches both the rank and the index.
        var list = Array.Find(GetParam<Tm_mission_reward_debri>().items, i => { return i.rank == debriRank && i.index == debriIndex; });
        return list;
    }

    public Tm_mission_event_junction_list[] GetTmMissionJunction(int scenarioID, int floor)
    {
        // Every junction row on the floor of the scenario; empty when the floor has none.
        var list = Array.FindAll(GetParam<Tm_mission_event_junction>().items, i => { return i.mission_scenario_id == scenarioID && i.floor == floor; });

        return list;
    }

    public Tm_mission_enemy_list GetTmMissionEnemy(int enemyGroupId)
    {
        // Keyed by mission_enemy_id, the group id of the enemies.
        var list = Array.Find(GetParam<Tm_mission_enemy>().items, i => { return i.mission_enemy_id == enemyGroupId; });
        return list;
    }

    public Tm_ability_list GetTmAbilityList(int abilityTemplateID)
    {
        var list = Array.Find(GetParam<Tm_ability>().items, i => { return i.ability_template_id == abilityTemplateID; });
        return list;
    }

    public Tm_ability_name_list GetTmAbilityNameList(int abilityTemplateID)
    {
        var list = Array.Find(GetParam<Tm_ability_name>().items, i => { return i.ability_template_id == abilityTemplateID; });
        return list;
    }

    public Tm_card_list GetTmCardList(int cardTemplateId, bool isAssert = true)
    {
        // First card row with this template id, or null.
        Tm_card_list tmCard = Array.Find(GetParam<Tm_card>().items, i => { return i.card_template_id == cardTemplateId; });
        if (isAssert)
        {
        }
        return tmCard;
    }

    public Tm_card_list[] GetTmCardList(HuntStageInfo info)
    {
        // Matches rows on the HuntID of the given stage info; info must not be null, since the
        // predicate reads it for every row.
        Tm_card_list[] tmCard = Array.FindAll(GetParam<Tm_card>().items, i => { return i.hunt_template_id == info.HuntID; });
        return tmCard;
    }
    public Tm_card_list[] GetTmCardTradeList()
    {
        // Keeps only cards whose disable_trade is exactly 0.
        Tm_card_list[] tmCard = Array.FindAll(GetParam<Tm_card>().items, i => { return i.disable_trade == 0; });
        return tmCard;
    }
    public Tm_card_list[] GetTmCardTradeList(int rarelity)
    {
        // Same filter as the parameterless overload, narrowed to one rarity value.
        Tm_card_list[] tmCard = Array.FindAll(GetParam<Tm_card>().items, i => { return i.disable_trade == 0 && i.rarity == rarelity; });
        return tmCard;
    }

    /// <summary>
    /// 図鑑ページごとのカード一覧を返します
    /// </summary>
    public Tm_card_list[] GetTmCardListByPage(int page)
    {
        // Rows with hunt_template_id 0 are left out even when their collection_page matches.
        Tm_card_list[] tmCard = Array.FindAll(GetParam<Tm_card>().items, i => { return i.collection_page == page && i.hunt_template_id != 0; });
        return tmCard;
    }
    

    public Tm_card_personality_list GetTmCardPersonalityList(int iPersonality)
    {
        var list = Array.Find(GetParam<Tm_card_personality>().items, i => { return i.personality == iPersonality; });
        return list;
    }

    public Tm_card_rarity_list GetTmCardRarityList(int iRarity)
    {
        var list = Array.Find(GetParam<Tm_card_rarity>().items, i => { return i.rarity == iRarity; });
        return list;
    }

    public Tm_card_levelup_list GetTmCardLevelupList(int level)
    {
        // Exact level match; null when the level has no row.
        var list = Array.Find(GetParam<Tm_card_levelup>().items, i => { return i.level == level; });
        return list;
    }

    public Tm_reincarnate_levelup_list GetTmReincarnateLevelupList(int iRarity, int iSpecial)
    {
        // Both rarity and special are matched, as in GetNeedRedeathCostRate.
        var list = Array.Find(GetParam<Tm_reincarnate_levelup>().items, i => { return i.rarity == iRarity && i.special == iSpecial; });
        return list;
    }

    /// <summary>
    /// Tm_colosseum_list取得
    /// </summary>
    /// <param name="colosseumTemplateID">lc.colosseum_template_id</param>
    public Tm_colosseum_list GetTmColosseumList(int colosseumTemplateID)
    {
        // First colosseum row with this template id, or null.
        var list = Array.Find(GetParam<Tm_colosseum>().items, i => { return i.colosseum_template_id == colosseumTemplateID; });
        return list;
    }

    /// <summary>
    /// Tm_colosseum_league_list取得
    /// </summary>
    /// <param name="colosseumTemplateID">lc.colosseum_template_id</param>
    /// <param name="leagueIndex">lc.league_index</param>
    public Tm_colosseum_league_list GetTmColosseumLeague(int colosseumTemplateID, int leagueIndex, bool isAssert = true)
    {
        // First row matching both the template id and the league index.
        Tm_colosseum_league_list tm = Array.Find(GetParam<Tm_colosseum_league>().items, i => { return i.colosseum_template_id == colosseumTemplateID && i.league_index == leagueIndex; });
        if (isAssert)
        {
        }
        else if (tm == null)
        {
        }
        return tm;
    }

    public Tm_colosseum_league_list[] GetTmColosseumLeagueList(int colosseumTemplateID)
    {
        // Every league row of the colosseum, in table order.
        Tm_colosseum_league_list[] tm = Array.FindAll(GetParam<Tm_colosseum_league>().items, i => { return i.colosseum_template_id == colosseumTemplateID; });
        return tm;
    }
    /// <summary>
    /// Tm_colosseum_league_filter_list取得
    /// </summary>
    /// <param name="colosseumTemplateId">lc.colosseum_template_id</param>
    /// <param name="leagueIndex">lc.league_index</param>
    public Tm_colosseum_league_filter_list[] GetTmColosseumLeagueFilter(int colosseumTemplateId, int leagueIndex)
    {
        // Every filter row for one league of one colosseum; empty when none.
        Tm_colosseum_league_filter_list[] tm = Array.FindAll(GetParam<Tm_colosseum_league_filter>().items, i => { return i.colosseum_template_id == colosseumTemplateId && i.league_index == leagueIndex; });
        return tm;
    }

    /// <summary>
    /// Tm_colosseum_rival_list取得
    /// </summary>
    /// <param name="colosseumID">lc.colosseum_template_id</param>
    /// <param name="leagueIndex">lc.league_index</param>
    /// <param name="playerID">lc.rival_index</param>
    public Tm_colosseum_rival_list GetTmColosseumRivalList(int colosseumID, int leagueIndex, int playerID)
    {
        // Template id, league index and rival index must all match.
        Tm_colosseum_rival_list tm = Array.Find(GetParam<Tm_colosseum_rival>().items, i => { return i.colosseum_template_id == colosseumID && i.league_index == leagueIndex && i.rival_index == playerID; });
        return tm;
    }

    /// <summary>
    /// Tm_colosseum_npc_npc_list取得
    /// </summary>
    /// <param name="colosseumID">lc.colosseum_template_id</param>
    /// <param name="playerID">lc.npc_index</param>
    public Tm_colosseum_npc_npc_list GetTmColosseumNPCList(int colosseumID, int leagueIndex, int playerID)
    {
        // The row is matched on colosseum_template_id and npc_index.
        Tm_colosseum_npc_npc_list tm = Array.Find(GetParam<Tm_colosseum_npc_npc>().items, i => { return i.colosseum_template_id == colosseumID && i.npc_index == playerID; });
        return tm;
    }

    /// <summary>
    /// Tm_colosseum_rival_card_list取得
    /// </summary>
    /// <param name="colosseumTemplateID">lc.colosseum_template_id</param>
    /// <param name="leagueIndex">lc.league_index</param>
    /// <param name="rivalIndex">lc.rival_index</param>
    public Tm_colosseum_rival_card_list[] GetTmColosseumRivalCardList(int colosseumTemplateID, int leagueIndex, int rivalIndex)
    {
        // The loop gives the same result as FindAll: every row matching all three keys, in table
        // order, or an empty array.
        Tm_colosseum_rival_card list = this.GetParam<Tm_colosseum_rival_card>();
        List<Tm_colosseum_rival_card_list> result = new List<Tm_colosseum_rival_card_list>();
        foreach (Tm_colosseum_rival_card_list item in list.items)
        {
            if (item.colosseum_template_id == colosseumTemplateID
                && item.league_index == leagueIndex
                && item.rival_index == rivalIndex)
            {
                result.Add(item);
            }
        }

        return result.ToArray();
    }

    /// <summary>
    /// リーグに所定の報酬リストを取得
    /// </summary>
    /// <param name="colosseumId">lc.colosseum_template_id</param>
    /// <param name="leagueIdx">lc.league_index</param>
    public Tm_colosseum_reward_list[] GetTmColosseumRewardList(int colosseumId, int leagueIdx)
    {
        // Filters on colosseum and league first; the copy below exists so the matches can be
        // sorted as a list.
        Tm_colosseum_reward_list[] items = Array.FindAll(GetParam<Tm_colosseum_reward>().items, i => i.colosseum_template_id == colosseumId && i.league_index == leagueIdx);
        List<Tm_colosseum_reward_list> list = new List<Tm_colosseum_reward_list>();

        foreach (Tm_colosseum_reward_list item in items)
        {
            list.Add(item);
        }
        // Orders rows by start_rank ascending, so start ranks 11, 1, 4 come back as 1, 4, 11;
        // List.Sort is not stable, so rows that share a start_rank have no guaranteed order.
        list.Sort((x, y) =>
          {
              if (x.start_rank == y.start_rank)
                  return 0;

              return x.start_rank < y.start_rank ? -1 : 1;
          });

        return list.ToArray();
    }

    public Tm_colosseum_tier_text_list GetTmColosseumTierTextList(int tierId)
    {
        // First tier-text row for the tier id, or null.
        Tm_colosseum_tier_text_list hitItem = System.Array.Find(GetParam<Tm_colosseum_tier_text>().items, i => { return i.tier_id == tierId; });

        return hitItem;
    }

    /// <summary>
    /// Tm_hunt_gimmick_list取得
    /// </summary>
    /// <param name="gimmickID">lc.hunt_gimmick_id</param>
    public Tm_hunt_gimmick_list GetTmHuntGimmickList(int gimmickID)
    {
        Tm_hunt_gimmick_list tm = System.Array.Find(GetParam<Tm_hunt_gimmick>().items, i => { return i.hunt_gimmick_id == gimmickID; });
        return tm;
    }

    /// <summary>
    /// Tm_hunt_silhouette_param_list取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    /// <param name="silhouette">lc.silhouette</param>
    public Tm_hunt_silhouette_param_list GetTmHuntSilhouetteParamList(int huntID, int silhouette)
    {
        // One row for a hunt and silhouette value; the overload below returns every silhouette row
        // of the hunt.
        Tm_hunt_silhouette_param_list tm = System.Array.Find(GetParam<Tm_hunt_silhouette_param>().items, i => { return i.hunt_template_id == huntID && i.silhouette == silhouette; });
        return tm;
    }

    /// <summary>
    /// Tm_hunt_silhouette_param_list配列取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    public Tm_hunt_silhouette_param_list[] GetTmHuntSilhouetteParamList(int huntID)
    {
        // Collects every row of the hunt in table order; an unknown hunt gives an empty array.
        List<Tm_hunt_silhouette_param_list> items = new List<Tm_hunt_silhouette_param_list>();
        Tm_hunt_silhouette_param list = this.GetParam<Tm_hunt_silhouette_param>();
        foreach (Tm_hunt_silhouette_param_list li in list.items)
        {
            if (li.hunt_template_id == huntID)
            {
                items.Add(li);
            }
        }

        return items.ToArray();
    }

    /// <summary>
    /// Tm_hunt_silhouette_pattern_list配列取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    public Tm_hunt_silhouette_pattern_list[] GetTmHuntSilhouettePatternList(int huntID)
    {
        // Same collection rule as the silhouette-param overload, over the pattern table.
        List<Tm_hunt_silhouette_pattern_list> items = new List<Tm_hunt_silhouette_pattern_list>();
        Tm_hunt_silhouette_pattern list = this.GetParam<Tm_hunt_silhouette_pattern>();
        foreach (Tm_hunt_silhouette_pattern_list li in list.items)
        {
            if (li.hunt_template_id == huntID)
            {
                items.Add(li);
            }
        }

        return items.ToArray();
    }

    /// <summary>
    /// Tm_hunt_name_list取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    public Tm_hunt_name_list GetTmHuntNameList(int huntID)
    {
        Tm_hunt_name_list tm = System.Array.Find(GetParam<Tm_hunt_name>().items, i => { return i.hunt_template_id == huntID; });
        return tm;
    }

    /// <summary>
    /// Tm_hunt_list取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    public Tm_hunt_list GetTmHuntList(int huntID)
    {
        // First hunt row with this template id, or null.
        Tm_hunt_list tm = System.Array.Find(GetParam<Tm_hunt>().items, i => { return i.hunt_template_id == huntID; });
        return tm;
    }

    /// <summary>
    /// Tm_hunt_ticket_list取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    /// <param name="useType">lc.use_type デフォ：チェア</param>
    public Tm_hunt_ticket_list GetTmHuntTicketList(int huntID, int useType = 5)
    {
        // Hunt id and use_type must both match; useType is 5 when the caller omits it.
        Tm_hunt_ticket_list tm = System.Array.Find(GetParam<Tm_hunt_ticket>().items, i => { return i.hunt_template_id == huntID && i.use_type == useType; });
        return tm;
    }

    /// <summary>
    /// Tm_hunt_ticketを配列で取得する
    /// </summary>
    public Tm_hunt_ticket_list[] GetTmHuntTicketLists(int huntID)
    {
        // Every ticket row of the hunt, whatever its use_type.
        Tm_hunt_ticket_list[] tm = System.Array.FindAll(GetParam<Tm_hunt_ticket>().items, i => { return i.hunt_template_id == huntID; });
        return tm;
    }

    public Tm_hunt_ticket_list[] GetTmHuntTicketLists(int huntID, int useType)
    {
        // Like the single-row overload, but returns every row with both keys matching, not only
        // the first.
        Tm_hunt_ticket_list[] tm = System.Array.FindAll(GetParam<Tm_hunt_ticket>().items, i => { return i.hunt_template_id == huntID && i.use_type == useType; });
        return tm;
    }

    /// <summary>
    /// Tm_carrier_supply_list取得
    /// </summary>
    /// <param name="index">lc.lot_index</param>
    public Tm_carrier_supply_list GetTmCarrierSupplyList(int index)
    {
        // Keyed by lot_index only.
        Tm_carrier_supply_list tm = System.Array.Find(GetParam<Tm_carrier_supply>().items, i => { return i.lot_index == index; });
        return tm;
    }

    /// <summary>
    /// Tm_hunt_extension_list取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    public Tm_hunt_extension_list GetTmHuntExtensionList(int huntID)
    {
        Tm_hunt_extension_list tm = System.Array.Find(GetParam<Tm_hunt_extension>().items, i => { return i.hunt_template_id == huntID; });
        return tm;
    }

    /// <summary>
    /// Tm_hunt_extension_effect_list取得
    /// </summary>
    /// <param name="huntID">lc.hunt_template_id</param>
    /// <param name="index">lc.lot_index</param>
    public Tm_hunt_extension_effect_list GetTmHuntExtensionEffectList(int huntID, int index)
    {
        // Hunt id and lot index must both match.
        Tm_hunt_extension_effect_list tm = System.Array.Find(GetParam<Tm_hunt_extension_effect>().items, i => { return i.hunt_template_id == huntID && i.lot_index == index; });
        return tm;
    }

    /// <summary>
    /// プレイヤーのレベルが取得
    /// </summary>
    /// <param name="level">lc.level</param>
    /// <returns>Tm_player_levelup_list</returns>
    public Tm_player_levelup_list GetTmPlayerLevelUpList(int level, bool isAssert = true)
    {
        // First row whose level equals the argument; null when the level has no row.
        Tm_player_levelup_list tmLevelUp = System.Array.Find(GetParam<Tm_player_levelup>().items, i => { return i.level == level; });
        if (tmLevelUp == null && isAssert)
        {
        }

        return tmLevelUp;
    }

    /// <summary>
    /// プレイヤーの次のレベルを取得
    /// </summary>
    /// <param name="nowLevel">今のプレイヤーのレベル</param>
    /// <returns>Tm_player_levelup_list</returns>
    public Tm_player_levelup_list GetTmPLayerNextLevelUpList(int nowLevel)
    {
        // Looks up the row for nowLevel + 1, so 9 returns the level-10 row; null when no row
        // exists for the next level, as at the end of the table.
        Tm_player_levelup_list tmLevelUp = System.Array.Find(GetParam<Tm_player_levelup>().items, i => { return i.level == nowLevel + 1; });

        return tmLevelUp;
    }

    public Tm_loginbonus_list GetTmLoginBonusList(int templateID, bool isAssert = true)
    {
        // First login-bonus row for the template id, or null.
        Tm_loginbonus_list list = System.Array.Find(GetParam<Tm_loginbonus>().items, i => { return i.loginbonus_template_id == templateID; });
        if (isAssert)
        {
        }

        return list;
    }

    public Tm_loginbonus_bonus_list[] GetTmLoginBonusBonusList(int templateID)
    {
        // Every bonus row of the login-bonus template, in table order.
        Tm_loginbonus_bonus_list[] list = System.Array.FindAll(GetParam<Tm_loginbonus_bonus>().items, i => { return i.loginbonus_template_id == templateID; });
        return list;
    }

    public Tm_logincampaign_bonus_list[] GetTmLoginCampaignBonusList(int templateID)
    {
        // Keyed by logincampaign_template_id, a separate key from the login-bonus tables.
        Tm_logincampaign_bonus_list[] list = System.Array.FindAll(GetParam<Tm_logincampaign_bonus>().items, i => { return i.logincampaign_template_id == templateID; });

        return list;
    }

    public Tm_android_shop_list_list[] GetTmAndroidShopListListAry()
    {
        // The whole table, unfiltered.
        return this.GetParam<Tm_android_shop_list>().items;
    }

    public Tm_bonus_coin_android_list[] GetTmAndroidCoinListAry(int templateID)
    {
        // Every row tied to the bonus-coin event template.
        Tm_bonus_coin_android_list[] list = System.Array.FindAll(GetParam<Tm_bonus_coin_android>().items, i => { return i.bonus_coin_event_template_id == templateID; });
        return list;
    }

    public Tm_bonus_item_list[] GetTmBonusItemAry(int templateID)
    {
        // Every bonus item of the event template; GetTmBonusItemEvent returns the event row
        // itself.
        Tm_bonus_item_list[] list = System.Array.FindAll(GetParam<Tm_bonus_item>().items, i => { return i.bonus_item_event_template_id == templateID; });
        return list;
    }

    public Tm_bonus_item_event_list GetTmBonusItemEvent(int templateID)
    {
        Tm_bonus_item_event_list list = Array.Find(GetParam<Tm_bonus_item_event>().items, i => { return i.bonus_item_event_template_id == templateID; });
        return list;
    }

    public Tm_quest_list GetTmQuestList(int questTemplateID, bool isAssert = true)
    {
        // First quest row for the template id, or null.
        Tm_quest_list questList = Array.Find(GetParam<Tm_quest>().items, i => { return i.quest_template_id == questTemplateID; });
        if (isAssert)
        {
        }
        return questList;
    }
    public Tm_quest_list[] GetTmSubQuestAllList()
    {
        // Keeps quests whose occur_char is above 0; rows at 0 or below are excluded.
        Tm_quest_list[] questList = Array.FindAll(GetParam<Tm_quest>().items, i => { return i.occur_char > 0; });

        return questList;
    }

    public Tm_quest_text_list GetTmQuestTextList(int questTemplateID, bool isAssert = true)
    {
        // Quest text rows share the quest_template_id key with GetTmQuestList.
        Tm_quest_text_list questText = Array.Find(GetParam<Tm_quest_text>().items, i => { return i.quest_template_id == questTemplateID; });
        if (isAssert)
        {
        }
        return questText;
    }

    public Tm_quest_hunt_list GetTmQuestHuntList(int huntSeanarioID)
    {
        // Keyed by hunt_seanario_id.
        Tm_quest_hunt_list questHunt = Array.Find(GetParam<Tm_quest_hunt>().items, i => { return i.hunt_seanario_id == huntSeanarioID; });
        return questHunt;
    }

    public bool CheckTmQuestHuntCard(int CardTemplateID)
    {
        // True when any row names the card template.
        var card = Array.Find(GetParam<Tm_quest_hunt_card>().items, i => { return i.card_template_id == CardTemplateID; });
        if (card == null)
        {
            return false;
        }

        return true;

    }

    public Tm_mission_list GetTmMissionList(int missionSeanarioID)
    {
        // Keyed by mission_scenario_id.
        var mission = Array.Find(GetParam<Tm_mission>().items, i => i.mission_scenario_id == missionSeanarioID);
        return mission;
    }

    public Tm_mission_name_list GetTmMissionNameList(int seanarioId)
    {
        // The argument is compared with mission_template_id.
        var mission = Array.Find(GetParam<Tm_mission_name>().items, i => { return i.mission_template_id == seanarioId; });
        return mission;
    }

    #region campaign
    public Tm_campaign_list GetTmCampaignList(int campaignTemplateID)
    {
        // First campaign row for the template id, or null.
        var campaign = Array.Find(GetParam<Tm_campaign>().items, i => { return i.campaign_template_id == campaignTemplateID; });
        return campaign;
    }

    public Tm_campaign_text_list GetTmCampaignTextList(int campaignTemplateID)
    {
        var campaign = Array.Find(GetParam<Tm_campaign_text>().items, i => { return i.campaign_template_id == campaignTemplateID; });
        return campaign;
    }
    public Tm_campaign_quest_list GetTmCampaignQuestList(int campaignQuestID, bool isAssert = true)
    {
        // One campaign quest by its own id; GetTmCampaignQuestListInCampaign groups quests by
        // campaign.
        var cq = Array.Find(GetParam<Tm_campaign_quest>().items, i => { return i.campaign_quest_id == campaignQuestID; });
        if (isAssert)
        {
        }
        return cq;
    }

	public Tm_campaign_quest_list[] GetTmCampaignQuestListInCampaign(int campaignTemplateID, bool isAssert = true)
	{
		// Every campaign quest row that belongs to the campaign template, in table order.
		var cqs = Array.FindAll(GetParam<Tm_campaign_quest>().items, i => { return i.campaign_template_id == campaignTemplateID; });
		if (isAssert)
		{
		}
		return cqs;
	}

    public Tm_campaign_hunt_list GetTmCampaignHuntList(int campaignQuestID)
    {
        // Keyed by campaign quest id, like the mission lookup below.
        var hunt = Array.Find(GetParam<Tm_campaign_hunt>().items, i => { return i.campaign_quest_id == campaignQuestID; });
        return hunt;
    }

    public Tm_campaign_mission_list GetTmCampaignMissionList(int campaignQuestID)
    {
        var mission = Array.Find(GetParam<Tm_campaign_mission>().items, i => { return i.campaign_quest_id == campaignQuestID; });
        return mission;
    }

    public Tm_campaign_mission_name_list GetTmCampaignMissionNameList(int campaignMissionID)
    {
        // Keyed by campaign_mission_id, not by the campaign quest id.
        var missionName = Array.Find(GetParam<Tm_campaign_mission_name>().items, i => { return i.campaign_mission_id == campaignMissionID; });
        return missionName;
    }

    public Tm_campaign_quest_text_list GetTmCampaignQuestTextList(int campaignQuestID, bool isAssert = true)
    {
        var questText = Array.Find(GetParam<Tm_campaign_quest_text>().items, i => { return i.campaign_quest_id == campaignQuestID; });
        if (isAssert)
        {
        }
        return questText;
    }

    public Tm_campaign_mission_event_room_list[] GetTmCampaignMissionEventRoomListAry(int cmapaignMissionID, int floor)
    {
        // Every room row on one floor of the campaign mission.
        var mission = Array.FindAll(GetParam<Tm_campaign_mission_event_room>().items, i => { return i.campaign_mission_id == cmapaignMissionID && i.floor == floor; });
        return mission;
    }

    public Tm_campaign_mission_floor_list GetTmCampaignMissionFloorList( int scenarioID, int floor )
    {
        // Inclusive floor range, the same rule as GetTmMissionFloorList, but keyed by
        // campaign_mission_id.
        var missionFloor = Array.Find( GetParam<Tm_campaign_mission_floor>().items, i => { return i.campaign_mission_id == scenarioID && i.floor_start <= floor && floor <= i.floor_end; } );
        return missionFloor;
    }

    public Tm_campaign_mission_event_room_list GetTmCampaignMissionEventRoomList( int campaignMissionID, int floor, int roomIndex )
    {
        // Mission id, floor and room index must all match.
        var missionEventRoom = Array.Find( GetParam<Tm_campaign_mission_event_room>().items, i => { return i.campaign_mission_id == campaignMissionID && i.floor == floor && i.room_index == roomIndex; } );
        return missionEventRoom;
    }

    public Tm_campaign_mission_event_room_list GetTmCampaignMissionEventLastRoomList(int questId)
    {
        // questId is used as a campaign quest id to fetch the mission row; a row must exist,
        // because the predicate below dereferences mission for each room it checks.
        Tm_campaign_mission_list mission = GetTmCampaignMissionList(questId);
        // Selects the room one below the mission's floor and step values: floor 3 and step 2
        // select the room on floor 2 at position 1.
        var missionRoom = Array.Find( GetParam<Tm_campaign_mission_event_room>().items, i => { return i.campaign_mission_id == mission.campaign_mission_id && i.floor == mission.floor-1 && i.position == mission.step-1; });
        return missionRoom;
    }

	public Tm_campaign_quest_team_reward_list[] GetTmCampaignQuestTeamRewardList( int campaignTemplateID, int campaignQuestID  )
	{
		// Campaign template id and campaign quest id must both match.
		var rewardTemplate = Array.FindAll(GetParam<Tm_campaign_quest_team_reward>().items, i => { return i.campaign_template_id == campaignTemplateID && i.campaign_quest_id == campaignQuestID; });
		return rewardTemplate;
	}

    #endregion

    #region icon
    /// <summary>
    /// index is written only on a match; on a miss it keeps the caller's value and null is
    /// returned.
    /// </summary>
    public Tm_icon_list GetTmIconList(int iconTemplateID, ref int index)
    {
        Tm_icon_list[] tmIcons = GetParam<Tm_icon>().items;
        for (int i = 0; i < tmIcons.Length; i++)
        {
            if (tmIcons[i].icon_template_id == iconTemplateID)
            {
                // Reports the row's position in the items array alongside the row itself.
                index = i;
                return tmIcons[i];
            }
        }

        return null;
    }

    #endregion

    #region coin

    public Tm_cheer_gacha_list[] GetTmCheerGacha()
    {
        // The whole cheer gacha table, unfiltered.
        return this.GetParam<Tm_cheer_gacha>().items;
    }
    /// <summary>
    /// コインショップで表示する項目の配列
    /// </summary>
    public Tm_coin_shop_list_list[] GetTmCoinShopList()
    {
        List<Tm_coin_shop_list_list> result = new List<Tm_coin_shop_list_list>();
        Tm_coin_shop_list_list[] items = this.GetParam<Tm_coin_shop_list>().items;
        foreach (Tm_coin_shop_list_list li in items)
        {
            // Only rows with draw_flag above 0 are kept, in table order; an empty array results
            // when none qualify.
            if( li.draw_flag > 0 )
            {
                result.Add(li);
            }
        }

        return result.ToArray();
    }

    public Tm_coin_shop_list_list GetTmCoinShopList(int templateID)
    {
        // Searches every row, including those that the listing overload hides because their
        // draw_flag is 0 or less.
        Tm_coin_shop_list_list item = System.Array.Find(GetParam<Tm_coin_shop_list>().items, i => { return i.item_template_id == templateID; });

        return item;
    }

    /// <summary>
    /// タイプから検索
    /// </summary>
    public Tm_coin_shop_list_list GetTmCoinShopListByType(int type)
    {
        // First row with this gain_type; later rows of the same type are not reachable through
        // this method.
        Tm_coin_shop_list_list item = System.Array.Find(GetParam<Tm_coin_shop_list>().items, i => { return i.gain_type == type; });
        return item;
    }
    #endregion

    #region metal

    public Tm_medal_shop_list_list GetTmMedalShopList(int templateID)
    {
        // First medal-shop row for the item template id, or null.
        Tm_medal_shop_list_list item = Array.Find(GetParam<Tm_medal_shop_list>().items, i => { return i.item_template_id == templateID; });
        return item;
    }
    #endregion

    #region ngword

    public Tm_ngword_text_list[] GetTmNgWordTextList()
    {
        // The whole word list, unfiltered.
        return GetParam<Tm_ngword_text>().items;
    }
    #endregion

    #region webviewTown

    public Tm_webview_host_list[] GetTMWebviewHostList()
    {
        return GetParam<Tm_webview_host>().items;
    }
    #endregion

    /// <summary>
    /// PlayerLevelUpParamから最大レベルを取得
    /// </summary>
    public int GetPlayerMaxLevel()
    {
        // Reads the table through ZALDENEXApp.SharedInstance.ParamManager rather than this
        // instance, and treats the row count as the top level, which holds only when the table has
        // one row per level starting at 1.
        var levelTable = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_player_levelup>();
        return levelTable.items.Length;
    }
    

    /// <summary>
    /// 指定レベルになった時に必要な合計経験値を返す
    /// </summary>
    public int GetPlayerTotalExp(int lv)
    {
        // Levels above the maximum are clamped: with 100 rows, lv 150 reads the level-100 row.
        var maxLv = GetPlayerMaxLevel();
        if (lv >= maxLv)
            lv = maxLv;

        // lv must have a row in the table; otherwise the lookup returns null and reading total_exp
        // throws.
        var tmParam = GetTmPlayerLevelUpList(lv);
        return tmParam.total_exp;
    }

    #region Redeath

    /// <summary>
    /// 各カードのレア度別、特別の場合の他再分割の入手ポイント取得
    /// </summary>
    /// <param name="baseRarity">ベースのレア度</param>
    /// <param name="baseSpecial">ベースの特別</param>
    public Tm_reincarnate_levelup_list GetNeedRedeathCostRate(int baseRarity, int baseSpecial)
    {
        // Null when no row has this rarity and special pair.
        var table = System.Array.Find(GetParam<Tm_reincarnate_levelup>().items, i => { return i.rarity == baseRarity && i.special == baseSpecial; });
        return table;
    }

    /// <summary>
    /// 各カードのレア度、特別から他再分割の入手ポイント取得
    /// </summary>
    /// <param name="baseRarity">ベースのレア度</param>
    /// <param name="baseSpecial">ベースの特別</param>
    /// <param name="sacriRarity">素材のレア度</param>
    /// <param name="sacriSpecial">素材の特別</param>
    public int GetRedeathPoint(int baseRarity, int baseSpecial, int sacriRarity, int sacriSpecial, bool isAssert = true)
    {
        // All four keys must match, and the combination must exist in the table, because a missing
        // row leaves table null and reading point throws.
        var table = System.Array.Find(GetParam<Tm_reincarnate_point>().items, i => { return i.base_rarity == baseRarity && i.base_special == baseSpecial && i.sacrifice_rarity == sacriRarity && i.sacrifice_special == sacriSpecial; });
        if( isAssert )
        {
        }
        return table.point;
    }

    public int GetRedeathCost(int baseRarity, int baseSpecial, int sacriRarity, int sacriSpecial, bool isAssert = true)
    {
        // Same four-key match as GetRedeathPoint over the cost table; a missing combination
        // likewise throws when gp is read.
        var table = System.Array.Find(GetParam<Tm_reincarnate_gp>().items, i => { return i.base_rarity == baseRarity && i.base_special == baseSpecial && i.sacrifice_rarity == sacriRarity && i.sacrifice_special == sacriSpecial; });
        if (isAssert)
        {
        }
        return table.gp;
    }
    #endregion
    #region Equip

    public Tm_equip_list GetTmEquipList(int templateID)
    {
        // First equip row for the template id, or null.
        Tm_equip_list table = System.Array.Find(GetParam<Tm_equip>().items, i => { return i.equip_template_id == templateID; });
        return table;
    }

    public Tm_equip_effect_list GetTmEquipEffectList(int effectID)
    {
        // Keyed by the effect's own template id, not the equip id.
        Tm_equip_effect_list table = System.Array.Find(GetParam<Tm_equip_effect>().items, i => { return i.equip_effect_template_id == effectID; });
        return table;
    }

    public Tm_equip_levelup_list GetTmEquipLevelupList(int level)
    {
        // Exact level match; null when the level has no row.
        Tm_equip_levelup_list table = System.Array.Find(GetParam<Tm_equip_levelup>().items, i => { return i.level == level; });
        return table;
    }

    public int[] GetTmEquipLevelupKitIdList()
    {
        List<int> result = new List<int>();
        foreach (Tm_equip_levelup_list li in this.GetParam<Tm_equip_levelup>().items)
        {
            // Collects each positive kit id once, in first-seen order; ids of 0 or below are
            // skipped, and Contains scans the list linearly for each row.
            if (0 < li.equip_levelup_kit_id && !result.Contains(li.equip_levelup_kit_id))
            {
                result.Add(li.equip_levelup_kit_id);
            }
        }

        return result.ToArray();
    }

    #endregion

    public Tm_scrap_list GetTmScrapViaID(int templateID)
    {
        // Looks rows up by card_template_id.
        Tm_scrap_list table = System.Array.Find(GetParam<Tm_scrap>().items, i => { return i.card_template_id == templateID; });
        return table;
    }

    #region EventRestruction

    public Tm_player_restriction_list GetTmPlayerRestruction(LevelDefine id)
    {
        // Compares restriction_id with the enum's underlying int value.
        Tm_player_restriction_list table = System.Array.Find(GetParam<Tm_player_restriction>().items, i => i.restriction_id == (int)id);
        return table;
    }
    #endregion

    public Tm_huntfever_gauge_list GetTmHuntFeverGauge(int progress)
    {
        // Scans all rows and keeps, among those whose gauge is at or below progress, the one with
        // the highest level: rows of level 1 gauge 0, level 2 gauge 100 and level 3 gauge 250 with
        // progress 180 give level 2; null when progress is below every gauge.
        Tm_huntfever_gauge_list item = null;

        //現在の達成ポイントから獲得レベルを求める
        //現在の達成ポイントが超えている場合、遷移先のレアリティを確認し、
        //そのレアリティが現レベル以上かつ、最も遷移先のレアリティが新レベルとして採用

        foreach (Tm_huntfever_gauge_list li_item in GetParam<Tm_huntfever_gauge>().items)
        {
            //現在の総取得ポイントが現在獲得ポイントより低い場合はContinue
            if (progress < li_item.gauge)
            {
                // Rows whose gauge is above the current progress are not reached yet and cannot be
                // chosen.
                continue;
            }

            if (item == null)
            {
                //ここまで来たら獲得レベルGETの可能性あり
                item = li_item;
            }
            else
            {
                // The strict comparison keeps the earlier row when two qualifying rows share a
                // level.
                if (li_item.level > item.level)
                {
                    //現在の獲得レベルより高ければ獲得レベル更新
                    item = li_item;
                }
            }
        }

        return item;
    }
    /// <summary>
    /// 指定したレベルからパラメータ取得
    /// </summary>
    //次のゲージ獲得に必要なポイント獲得するために使用
    public Tm_huntfever_gauge_list GetTmHuntFeverGauge_fromLevel(int level)
    {
        // Exact level match, unlike GetTmHuntFeverGauge, which chooses by points; null when the
        // level has no row.
        Tm_huntfever_gauge_list item = System.Array.Find(GetParam<Tm_huntfever_gauge>().items, i => { return i.level == level; });

        return item;
    }

    #endregion
}
