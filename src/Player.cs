/*
 * Keeps the local player's state as it arrives in server responses and passes each response on to
 * the sub-objects that own the matching part. PlayerInfo stores the latest sync, async and status
 * payloads and reads most live values (HP, friend limits, daily counts) straight from them, so
 * those getters need the matching UpdateFrom to have run first. Init builds every sub-object and
 * must come before any UpdateFrom that forwards to them. PlayerPresentInfo keeps the present box
 * in pages of 50 and fetches every page in turn before a bulk receive. That receive sends one gain
 * request per cached page and merges what was gained for later display.
 */
using System;
using System.Collections.Generic;
using ZALDENEX.Net;
using System.Linq;
using UnityEngine;

public class PlayerInfo
{
    /// <summary>
    /// Created in Init and disposed and set to null in Dispose, so the matching property returns
    /// null before Init and after Dispose.
    /// </summary>
    private PlayerPresentInfo m_Present;
    private PlayerCardInfo m_Card;
    private PlayerDeckInfo m_Deck;
    private PlayerValueInfo m_Value;
    private PlayerCollectionInfo m_Collection;
    private PlayerFriendInfo m_Friend;
    private PlayerCampaignInfo m_Campaign;
    private PlayerIconInfo m_Icon;
    private PlayerShopInfo m_Shop;
    private PlayerCoinDepositInfo m_CoinDeposit;
    private PlayerEquipInfo m_Equip;
    private PlayerCoinBonusEventInfo m_CoinBonusEvent;

    private FameLevel m_FameLevel;

    /// <summary>
    /// Each of these is replaced whole by its UpdateFrom overload; the getters read them on every
    /// call, so values change as soon as a new payload is stored.
    /// </summary>
    private RocPlayerSync m_RocPlayerSync;
    private RocPlayerAsync m_RocPlayerAsync;
    private RocPlayerStatus m_RocPlayerStatus;
    private bool m_IsReadyRecentInfo;
    private int m_MessageCount;
    private int m_FriendRequestCount;
    private int m_TradeRequestCount;

    /// <summary>
    /// -1 means no level snapshot is held; HoldOldLevel fills it and DoesLevelUp compares it with
    /// Level.
    /// </summary>
    private int m_OldLevel = -1;
    /// <summary>
    /// Starts at -1 and is changed only through the property; Init does not reset it.
    /// </summary>
    private int m_DispSignBoard = -1;
    private LvupDefine.PlayerLvState m_OldLvState;

    private int m_ColTicketPurchase;

    //誕生日
    private int m_BirthDayType;

    //チュートリアル
    private int m_TutorialCount;
    /// <summary>
    /// Kept as the raw int from the server; IsTutorialEnd treats only the value 1 as finished.
    /// </summary>
    private int m_IsTutorialEnd;

    public PlayerInfo()
    {
    }

    public string Name { get; private set; }

    public string RecommendName { get; private set; }

    public int Level { get; private set; }

    public int Exp { get; private set; }

    /// <summary>
    /// Reads the stored sync payload, which is null until UpdateFrom(RocPlayerSync) has run, so HP,
    /// HPMax and RestTime need that update first.
    /// </summary>
    public int HP
    {
        get
        {
            return m_RocPlayerSync.ActionPointWithRecovery;
        }
    }

    public int HPMax
    {
        get
        {
            return m_RocPlayerSync.MaxHp;
        }
    }

    public float RestTime
    {
        get
        {
            return m_RocPlayerSync.RestRecoverySec;
        }
    }

    public int BirthDayType{
        get{ return m_BirthDayType;}
        set{ m_BirthDayType =value;}
    }

    public int TutorialCount{
        get{ return m_TutorialCount;}
    }

    public bool IsTutorialEnd{
        get{ return m_IsTutorialEnd == 1;}
    }

    public int FriendNum
    {
        get
        {
            return m_RocPlayerSync.NowFriend;
        }
    }

    public int FriendMax
    {
        get
        {
            return m_RocPlayerSync.MaxFriend;
        }
    }

    public int PlayerIcon { get; set; }
    public int DispSignBoard
    {
        get
        {
            return m_DispSignBoard;
        }
        set
        {
            m_DispSignBoard = value;
        }
    }

    public FameLevel FameLevel
    {
        get
        {
            return m_FameLevel;
        }
    }

    public PlayerPresentInfo Present
    {
        get
        {
            return m_Present;
        }
    }

    public PlayerCardInfo Card
    {
        get
        {
            return m_Card;
        }
    }

    public PlayerDeckInfo Deck
    {
        get
        {
            return m_Deck;
        }
        set
        {
            m_Deck = value;
        }
    }

    public PlayerValueInfo Value
    {
        get
        {
            return m_Value;
        }
    }

    public PlayerIconInfo Icon
    {
        get
        {
            return m_Icon;
        }
    }

    public PlayerShopInfo Shop
    {
        get
        {
            return m_Shop;
        }
    }

    public PlayerCoinDepositInfo CoinDeposit
    {
        get
        {
            return m_CoinDeposit;
        }
    }

    public PlayerCollectionInfo Collection
    {
        get
        {
            return m_Collection;
        }
    }

    public PlayerFriendInfo Friend
    {
        get
        {
            return m_Friend;
        }
    }

    public PlayerCampaignInfo Campaign
    {
        get
        {
            return m_Campaign;
        }
    }

    public PlayerEquipInfo Equip
    {
        get
        {
            return m_Equip;
        }
    }

    public PlayerCoinBonusEventInfo CoinBonusEvent
    {
        get
        {
            return m_CoinBonusEvent;
        }
    }

    public int MessageCount
    {
        get
        {
            return m_MessageCount;
        }
    }

    /// <summary>
    /// Counts the whole present collection, not only the page selected by PlayerPresentInfo's page
    /// index.
    /// </summary>
    public int PresentCount
    {
        get
        {
            return Present.ItemNum;
        }
    }

    public int FriendRequestCount
    {
        get
        {
            return m_FriendRequestCount;
        }
    }

    public int TradeRequestCount
    {
        get
        {
            return m_TradeRequestCount;
        }
    }

    public int ColTicketPurchase
    {
        get
        {
            return m_ColTicketPurchase;
        }
    }

    public int FriendCheerPoint
    {
        get
        {
            return m_RocPlayerAsync.FriendCheerPoint;
        }
    }

    public int FriendCheerCount
    {
        get
        {
            return m_RocPlayerAsync.FriendCheerCount;
        }
    }

    public int MessageOnedayCount
    {
        get
        {
            return m_RocPlayerAsync.MessageOnedayCount;
        }
    }

    public int PresentOnedayCount
    {
        get
        {
            return m_RocPlayerAsync.PresentOnedayCount;
        }
    }

    public int TradeOnedayCount
    {
        get
        {
            return m_RocPlayerAsync.TradeOnedayCount;
        }
    }

    public int TradeAnswerCount
    {
        get
        {
            return m_RocPlayerAsync.TradeAnswerCount;
        }
    }

    public int CanFreeHunt
    {
        get
        {
            return m_RocPlayerAsync.CanFreeHunt;
        }
    }

    public bool IsLoginBonus
    {
        get
        {
            //0の場合は表示しない。１～は表示しても良い
            return m_RocPlayerAsync.IsLoginBonus > 0;
        }
    }

    public UInt64 RecentLastDatetime
    {
        get
        {
            return m_RocPlayerAsync.RecentLastDatetime;
        }
    }

    /// <summary>
    /// True only when the flag is exactly 1; any other value counts as false.
    /// </summary>
    public bool IsDeathRank
    {
        get
        {
            return m_RocPlayerAsync.IsColosseumLegend == 1;
        }
    }

    public int ColosseumTemplateID
    {
        get
        {
            return m_RocPlayerAsync.ColosseumTemplateId;
        }
    }
    public string[] SignBoardList { get; private set; }

    public int PreColRank
    {
        get
        {
            return m_RocPlayerStatus.ColosseumRankPrev;
        }
    }

    /// <summary>
    /// The only status getter with a null check: it returns 0 until a status payload has been
    /// stored, while PreColRank reads the payload without a check.
    /// </summary>
    public int ColTotalWin
    {
        get
        {
            return (m_RocPlayerStatus != null) ? m_RocPlayerStatus.ColosseumTotalWinCount : 0;
        }
    }

    /// <summary>
    /// Read from the network manager's last result on each call; it is not stored in this object.
    /// </summary>
    public int PlayerID
    {
        get
        {
            return ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.PlayerId;
        }
    }

    /// <summary>
    /// Clears the cached counters and payloads and builds a fresh sub-object for each part, calling
    /// Init on each one except FameLevel. DispSignBoard and PlayerIcon keep their values.
    /// </summary>
    public void Init()
    {
        m_RocPlayerSync = null;
        m_RocPlayerAsync = null;
        m_RocPlayerStatus = null;
        m_IsReadyRecentInfo = false;
        m_OldLevel = -1;
        m_MessageCount = 0;
        m_ColTicketPurchase = 0;
        m_FriendRequestCount = 0;
        m_TradeRequestCount = 0;
        m_OldLvState = null;
        //誕生日
        m_BirthDayType = 0;
        //チュートリアル
        m_TutorialCount = 0;
        m_IsTutorialEnd = 0;
        // An empty array rather than null, so callers can loop over SignBoardList before the first
        // async update.
        SignBoardList = new string[]{};

        m_Present = new PlayerPresentInfo();
        m_Present.Init();
        m_Icon = new PlayerIconInfo();
        m_Icon.Init();
        m_Shop = new PlayerShopInfo();
        m_Shop.Init();
        m_CoinDeposit = new PlayerCoinDepositInfo();
        m_CoinDeposit.Init();

        m_FameLevel = new FameLevel();

        m_Card = new PlayerCardInfo();
        m_Card.Init();

        m_Deck = new PlayerDeckInfo();
        m_Deck.Init();

        m_Value = new PlayerValueInfo();
        m_Value.Init();

        m_Collection = new PlayerCollectionInfo();
        m_Collection.Init();

        m_Friend = new PlayerFriendInfo();
        m_Friend.Init();

        m_Campaign = new PlayerCampaignInfo();
        m_Campaign.Init();

        m_Equip = new PlayerEquipInfo();
        m_Equip.Init();

        m_CoinBonusEvent = new PlayerCoinBonusEventInfo();
        m_CoinBonusEvent.Init();

        Name = null;
        RecommendName = null;
    }

    /// <summary>
    /// Each sub-object is disposed only when non-null and then set to null, so a second Dispose
    /// call does nothing more; Init is needed before the object is used again. The scalar counters
    /// are left as they are.
    /// </summary>
    public void Dispose()
    {
        if(m_Equip != null)
        {
            m_Equip.Dispose();
            m_Equip = null;
        }

        if(m_Campaign != null)
        {
            m_Campaign.Dispoes();
            m_Campaign = null;
        }
        if(m_Friend != null)
        {
            m_Friend.Dispose();
            m_Friend = null;
        }
        if(m_Collection != null)
        {
            m_Collection.Dispose();
            m_Collection = null;
        }

        if(m_Value != null)
        {
            m_Value.Dispose();
            m_Value = null;
        }

        if(m_Deck != null)
        {
            m_Deck.Dispose();
            m_Deck = null;
        }

        if(m_Card != null)
        {
            m_Card.Dispose();
            m_Card = null;
        }

        m_FameLevel = null;
        if(m_Icon != null)
        {
            m_Icon.Dispose();
            m_Icon = null;
        }

        if(m_Shop != null)
        {
            m_Shop.Dispose();
            m_Shop = null;
        }

        if(m_CoinDeposit != null)
        {
            m_CoinDeposit.Dispose();
            m_CoinDeposit = null;
        }

        if(m_Present != null)
        {
            m_Present.Dispose();
            m_Present = null;
        }
        if(m_CoinBonusEvent != null)
        {
            m_CoinBonusEvent.Dispose();
            m_CoinBonusEvent = null;
        }

        m_RocPlayerSync = null;
        m_RocPlayerAsync = null;
        m_RocPlayerStatus = null;
    }

    /// <summary>
    /// Lets callers check that a sync payload is stored before they read HP, HPMax, RestTime or the
    /// friend limits.
    /// </summary>
    public bool IsExistRocPlayerSync()
    {
        return m_RocPlayerSync == null ? false : true;
    }

    public bool IsReadyRecentInfo()
    {
        return m_IsReadyRecentInfo;
    }

    /// <summary>
    /// Returns true only when FindItem yields at least one valid entry with a positive count and HP
    /// is below HPMax. Example: one entry with count 2 and HP 30/50 gives true; the same entry with
    /// HP 50/50 gives false.
    /// </summary>
    public bool CanUseMedicine()
    {
        var limitLvFlg = true;

        if (limitLvFlg != false)
        {
            var hasMedicine = false;
            var itemLst = Value.Item.FindItem(ServerDefine.PLAYER_INVALID_ID);
            foreach (var v in itemLst)
            {
                if (v.isValid && v.Item_Count > 0)
                {
                    hasMedicine |= limitLvFlg;
                }
            }

            if (hasMedicine && (HP < HPMax))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Subtracts current Exp from the total exp table value for the next level. Example: the table
    /// gives 1200 for level 6 and the player is level 5 with 1000 exp, so the result is 200.
    /// </summary>
    public int GetNeedExpForNextLevel()
    {
        var expBorder = ZALDENEXApp.SharedInstance.ParamManager.GetPlayerTotalExp(Level + 1);
        return expBorder - Exp;
    }

    /// <summary>
    /// Call before an action that can raise the level, so DoesLevelUp and GetOldLvState can compare
    /// with the state from before it.
    /// </summary>
    public void HoldOldLevel()
    {
        m_OldLevel = Level;
        m_OldLvState = GetPlayerLvState();
    }

    public void ClearOldLevel()
    {
        m_OldLevel = -1;
        m_OldLvState = null;
    }

    public LvupDefine.PlayerLvState GetPlayerLvState()
    {
        // Bundles the level, the total exp needed for the next level, the card maximum and
        // FriendMax. The card maximum is read through GameMng.Inst.PlayerInfo, not through this
        // instance.
        return new LvupDefine.PlayerLvState(Level, ZALDENEXApp.SharedInstance.ParamManager.GetPlayerTotalExp(Level + 1), GameMng.Inst.PlayerInfo.m_Card.MaxCard ,FriendMax);
    }

    public LvupDefine.PlayerLvState GetOldLvState()
    {
        return m_OldLvState;
    }

    /// <summary>
    /// Returns false when no snapshot is held. When the level is unchanged it also clears
    /// m_OldLevel (not m_OldLvState), so later calls return false. When the level differs the
    /// snapshot is kept, so it keeps returning true until ClearOldLevel is called. Example: hold at
    /// 5, update to 6, and it returns true; hold at 5, stay at 5, and it returns false and resets
    /// to -1.
    /// </summary>
    public bool DoesLevelUp()
    {
        if(m_OldLevel == -1)
        {
            return false;
        }

        if(m_OldLevel == Level)
        {
            m_OldLevel = -1;
            return false;
        }

        return true;
    }

    public void UpdateFrom(RocLogin roc)
    {
        //誕生日
        m_BirthDayType = (int)roc.BirthDatetime;
    }

    /// <summary>
    /// The count is reset first, so a null response or null list leaves it at 0. Only entries whose
    /// State is 7 are counted.
    /// </summary>
    public void UpdateFrom(RocTradeList roc)
    {
        m_TradeRequestCount = 0;

        if (roc == null || roc.TradeList == null)
        {
            return;
        }

        for (int i = 0; i < roc.TradeList.Length; i++)
        {
            if(roc.TradeList[i].State == 7)
            {
                m_TradeRequestCount ++;
            }
        }
    }

    public void UpdateFrom(RocMessageList roc)
    {
    }

    /// <summary>
    /// The count is reset and recomputed only for request lists; for other lists the method returns
    /// without changing anything.
    /// </summary>
    public void UpdateFrom(RocFriendList rocList, bool isRequest)
    {
        if(isRequest)
        {
            m_FriendRequestCount = 0;
        }
        if (rocList == null || rocList.FriendList == null)
        {
            return;
        }

        if(isRequest)
        {
            for (int i = 0; i < rocList.FriendList.Length; i++)
            {
                FriendInfo feielIneo = new FriendInfo(rocList.FriendList[i]);
                if(feielIneo.isRequest)
                {
                    m_FriendRequestCount++;
                }
            }
        }
    }

    public void UpdateFrom(RocPresentList rocPresentList)
    {
    }

    /// <summary>
    /// Stores the payload by reference, because the HP, friend and rest-time getters read it later.
    /// The name is decoded through ZALDENEXNetAPI.UTF8Base64ToString. FameLevel, Card and Value
    /// must exist, so Init has to come first.
    /// </summary>
    public void UpdateFrom(RocPlayerSync rocPlayerSync)
    {
        m_RocPlayerSync = rocPlayerSync;

        Name = ZALDENEXNetAPI.UTF8Base64ToString(m_RocPlayerSync.PlayerName);
        Level = m_RocPlayerSync.Level;
        Exp = m_RocPlayerSync.Exp;
        PlayerIcon = m_RocPlayerSync.PlayerIcon;
        //チュートリアル
        m_TutorialCount = rocPlayerSync.TutorialCount;
        m_IsTutorialEnd = rocPlayerSync.IsTutorialEnd;
        FameLevel.UpdateFrom(m_RocPlayerSync);
        Card.UpdateFrom(m_RocPlayerSync);
        Value.UpdateFrom(m_RocPlayerSync);
    }

    public void UpdateFrom(RocPlayerAsync rocPlayerAsync)
    {
        m_RocPlayerAsync = rocPlayerAsync;

        m_MessageCount = rocPlayerAsync.MessageCount;
        m_FriendRequestCount = rocPlayerAsync.FriendRequestCount;
        // Trade requests and trade answers are summed, for example 2 requests and 1 answer give 3.
        // This overwrites any count set by UpdateFrom(RocTradeList), just as the line above
        // overwrites the friend request count.
        m_TradeRequestCount = rocPlayerAsync.TradeRequestCount + rocPlayerAsync.TradeAnswerCount;
        m_ColTicketPurchase = rocPlayerAsync.ColosseumTicketPurchaseCount;
        Present.UpdateFrom(rocPlayerAsync);
        Value.UpdateFrom(rocPlayerAsync);
        GameMng.Inst.TradeMng.UpdateFrom(rocPlayerAsync);
        GameMng.Inst.FriendMng.UpdateFrom(rocPlayerAsync);
        GameMng.Inst.AccessMng.UpdateFrom(rocPlayerAsync);
        Campaign.UpdateFrom(rocPlayerAsync);
        // A new array is built on each update instead of changing the old one, so a caller still
        // holding the previous SignBoardList keeps the old values.
        int length = m_RocPlayerAsync.SignboardImageList.Length;
        SignBoardList = new string[length];
        for (int i = 0; i < length; i++)
        {
            SignBoardList[i] = m_RocPlayerAsync.SignboardImageList[i].Signboard;
        }
    }

    /// <summary>
    /// While Friend.isRecieveFriend is set, the incoming status goes only to Friend. The stored
    /// status, and with it PreColRank and ColTotalWin, stays as it was.
    /// </summary>
    public void UpdateFrom(RocPlayerStatus rocPlayerStatus)
    {
        if(!Friend.isRecieveFriend)
        {
            m_RocPlayerStatus = rocPlayerStatus;
        }
        Friend.UpdateFrom(rocPlayerStatus);
    }

    public void UpdateFrom(RocPlayerHp rocPlayerHp)
    {
        // Changes the stored sync payload in place, so HP and RestTime reflect the new values; a
        // sync payload must already be stored.
        m_RocPlayerSync.UpdateFrom(rocPlayerHp);
    }

    public void UpdateFrom(RocCardFusion rocCardFusion)
    {
        Card.UpdateFrom(rocCardFusion);
        Value.UpdateFrom(rocCardFusion);
    }

    public void UpdateFrom(RocCardSell rocCardSell)
    {
        Value.UpdateFrom(rocCardSell);
    }

    /// <summary>
    /// A null mission step is ignored. Otherwise Level and Exp are taken from the step before the
    /// sync payload and the sub-objects are updated.
    /// </summary>
    public void UpdateFrom(bool campaign, RocMissionStep rocMissionStep)
    {
        if (rocMissionStep == null)
        {
            return;
        }

        Level = rocMissionStep.NowLevel;
        Exp = rocMissionStep.NowExp;
        m_RocPlayerSync.UpdateFrom(rocMissionStep);
        Equip.UpdateFrom(rocMissionStep);
        Card.UpdateFrom(rocMissionStep);
        Value.UpdateFrom(rocMissionStep);
    }

    public void UpdateFrom(RocPresentGain rocPresentGain)
    {
        Equip.UpdateFrom(rocPresentGain.EquipList);
        Present.UpdateFrom(rocPresentGain);
        Card.UpdateFrom(rocPresentGain);
        Value.UpdateFrom(rocPresentGain);

        // AccessMng must process this gain before ExtHp is checked below, because the check reads
        // the value this call sets.
        GameMng.Inst.AccessMng.UpdateFrom(rocPresentGain);

        if (GameMng.Inst.AccessMng.ExtHp > 0)
        {
            // Applies the last HpList entry, taken as the final HP state after all gains.
            m_RocPlayerSync.UpdateFrom(rocPresentGain.HpList[rocPresentGain.HpList.Length - 1]);
        }
    }

    //チュートリアル
    public void UpdateFrom(RocPlayerTutorial rocPlayerTutorial)
    {
        m_TutorialCount = rocPlayerTutorial.TutorialCount;
        // The old flag is compared before it is overwritten, so AdXCtrl.TutorialClear fires only
        // on the change from 0 to 1 and not on repeated updates.
        if( m_IsTutorialEnd == 0 && rocPlayerTutorial.IsTutorialEnd == 1 ) AdXCtrl.TutorialClear();
        m_IsTutorialEnd = rocPlayerTutorial.IsTutorialEnd;
        GameMng.Inst.TutorialMng.UpdateFrom(rocPlayerTutorial);
    }

    public void UpdateFrom(RocValueInfo info)
    {
        // Values of type ACCOUNT_STATUS_CONSTRAINT go to the card info; every other type goes to
        // the value info.
        ServerDefine type = (ServerDefine)info.Type;
        if( type == ServerDefine.ACCOUNT_STATUS_CONSTRAINT ) { // ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT
            m_Card.UpdateFrom(info);
        } else {
            m_Value.UpdateFrom(info);
        }
    }

    public void UpdateFrom(RocPlayernameRecommend roc)
    {
        RecommendName = ZALDENEXNetAPI.UTF8Base64ToString(roc.PlayerNameRecommend);
        Name = ZALDENEXNetAPI.UTF8Base64ToString(roc.PlayerName);
    }

    public void UpdateFrom(RocCardScrap rocCardScrap)
    {
        Equip.UpdateFrom(rocCardScrap);
        Card.UpdateFrom(rocCardScrap);
        Value.UpdateFrom(rocCardScrap);

        if(GameMng.Inst.AccessMng.ExtHp > 0)
        {
            // Unlike a present gain, a card scrap applies the first HpList entry.
            m_RocPlayerSync.UpdateFrom(rocCardScrap.HpList[0]);
        }
    }

    public void UpdateFrom(RocCardEquip rocCardEquip)
    {
        Equip.UpdateFrom(rocCardEquip);
        Card.UpdateFrom(rocCardEquip);
    }

    public void AddColTicketPurchase(int num)
    {
        // Only a local increment; the next async update replaces it with the server's count.
        m_ColTicketPurchase += num;
    }

    public void SyncMessageCount()
    {
        // 事前に確保した未読情報数を保存
        m_MessageCount = GameMng.Inst.MessageMng.UnreadNum;
    }

    public void Dump()
    {
    }
}

/// <summary>
/// Tracks the present box in pages and collects what one bulk receive has gained, so the results
/// can be shown afterwards.
/// </summary>
public class PlayerPresentInfo
{
    /// <summary>
    /// Page size, used both for counting pages and as the size of each list request.
    /// </summary>
    private const int LIST_PAR_INDEX = 50;
    private const int cInvalidIdx = -1;

    private PresentCollection m_List = new PresentCollection();

    /// <summary>
    /// Set by HoleBonusPresent when a login-bonus present arrives. The login-bonus getters read it
    /// without a check, so test GetLoginBonus first.
    /// </summary>
    private RocPresentInfo m_LoginBonusPresentInfo = null;
    private Tm_loginbonus_bonus_list[] m_TmLoginBonusBonusListAry = null;
    private int m_LoginBonusCardTemplateID = 0;

    /// <summary>
    /// Zero-based current page; the previous and next requests move it, and RequestGetListAll
    /// resets it to 0.
    /// </summary>
    private int m_Index = 0;

    private RocPresentInfo m_LotResult;

    /// <summary>
    /// These collect results across every page gained in one bulk receive and are cleared when
    /// RequestAllRecieve starts.
    /// </summary>
    private List<RocCard> m_gainedCard = new List<RocCard>();
    private List<RocValueInfo> m_gainedItem = new List<RocValueInfo>();
    private List<RocEquip> m_gainedEquip = new List<RocEquip>();
    private List<RocValueInfo> m_gainedValue = new List<RocValueInfo>();

    /// <summary>
    /// HPMax at the start of a bulk receive, and the highest MaxHp seen in any gain since then.
    /// </summary>
    private int m_oldHP = 0;
    private int m_nowHP = 0;

    public PlayerPresentInfo()
    {
    }

    public int ItemNum
    {
        get
        {
            return m_List.TotalCount;
        }
    }

    /// <summary>
    /// True while the current page is before the last. Example: 120 presents make 3 pages, so pages
    /// 0 and 1 have a next page.
    /// </summary>
    public bool isNext
    {
        get
        {
            return m_Index < GetIndexNum()-1;
        }
    }

    public bool isPrev
    {
        get
        {
            return m_Index > 0;
        }
    }

    public RocPresentInfo LotResult
    {
        get
        {
            return m_LotResult;
        }
    }

    public void Init()
    {
        m_List.Init();
    }

    public void Dispose()
    {
        if (m_List != null)
        {
            m_List.Disose();
            m_List = null;
        }
        m_LotResult = null;
        if (m_TmLoginBonusBonusListAry != null)
        {
            for (int i = 0; i < m_TmLoginBonusBonusListAry.Length; i++)
            {
                m_TmLoginBonusBonusListAry[i] = null;
            }
            m_TmLoginBonusBonusListAry = null;
        }
        m_LoginBonusPresentInfo = null;
    }

    public PresentInfo GetPresentInfoByIdx(int idx)
    {
        return m_List.GetInfoByIndex(idx);
    }

    /// <summary>
    /// With isAll false only the current page, chosen by m_Index, is returned.
    /// </summary>
    public PresentInfo[] GetPresentList(bool isAll = true)
    {
        if(isAll)
        {
            return m_List.ToArray();
        }
        else
        {
            return m_List.ToArray(m_Index);
        }
    }

    /// <summary>
    /// Rounds up so that a partial page counts. Examples: 100 gives 2, 101 gives 3, 0 gives 0.
    /// </summary>
    private int GetIndexNum(int count)
    {
        if(count % LIST_PAR_INDEX == 0)
        {
            return count / LIST_PAR_INDEX;
        }
        else
        {
            return count / LIST_PAR_INDEX + 1;
        }
    }

    private int GetIndexNum()
    {
        return GetIndexNum(ItemNum);
    }

    private void DeletePresentInfo(int idx)
    {
        m_List.Remove(idx);
    }

    public void DeletePresentInfo(PresentInfo info)
    {
        if(info != null)
        {
            DeletePresentInfo(info.index);
        }
    }

    /// <summary>
    /// A missing index is ignored; only invite-bonus presents update the invite achievement.
    /// </summary>
    private void CheckAchievement(int idx)
    {
        PresentInfo info = m_List.GetInfoByIndex(idx);

        if (info == null)
        {
            return;
        }

        if (info.IsInviteBonus == true)
        {
            ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Invite_();
        }
    }

    public RocCard[] getGainedCardList()
    {
        return m_gainedCard.ToArray();
    }
    public RocValueInfo[] getGainedItem()
    {
        return m_gainedItem.ToArray();
    }
    public RocEquip[] getGainedEquipList()
    {
        return m_gainedEquip.ToArray();
    }

    public RocValueInfo[] getGainedValue()
    {
        return m_gainedValue.ToArray();
    }

    /// <summary>
    /// The difference is 0 when no gained HP entry exceeded the HPMax recorded at the start.
    /// </summary>
    public int getGainedHPGrow()
    {
        return m_nowHP - m_oldHP;
    }

    public bool GetLoginBonus()
    {
        return (m_LoginBonusPresentInfo != null) ;
    }
    public int GetLoginChainBonusDay()
    {
        return m_LoginBonusPresentInfo.Value0;//ログインの連続
    }
    public int GetLoginBonusTemaplteaID()
    {
        return m_LoginBonusPresentInfo.Value1;
    }
    public int GetLoginBonusDay()
    {
        return m_LoginBonusPresentInfo.Value2;
    }

    /// <summary>
    /// Returns the first table entry for the current login-bonus template whose
    /// start_count..end_count range, both ends included, holds loginCnt, or null if none does.
    /// Example: an entry from 1 to 7 matches loginCnt 3. The table is loaded only by
    /// HoleBonusPresent, so that must have run first.
    /// </summary>
    public Tm_loginbonus_bonus_list GetBonusItem(int loginCnt)
    {
        return Array.Find(m_TmLoginBonusBonusListAry, i => i.loginbonus_template_id == GetLoginBonusTemaplteaID() && i.start_count <= loginCnt && loginCnt <= i.end_count);
    }

    public int GetLoginCardTemplateID()
    {
        return m_LoginBonusCardTemplateID;
    }

    /// <summary>
    /// Loads the login-bonus table, keeps the present, then works out the bonus card. This order is
    /// needed because GetLoginBonusCard reads both.
    /// </summary>
    private void HoleBonusPresent(RocPresentInfo rocPresentInfo)
    {
        Debug.Log("// HoleBonusPresent:" + rocPresentInfo.Type + ":" + rocPresentInfo.Index);

        m_TmLoginBonusBonusListAry = ZALDENEXApp.SharedInstance.ParamManager.GetParam<ZALDENEX.Net.Tm_loginbonus_bonus>().items;

        m_LoginBonusPresentInfo = rocPresentInfo;
        m_LoginBonusCardTemplateID = GetLoginBonusCard();
    }


    /// <summary>
    /// Returns 0 when no login event is found, when its bonus_start_count is 0, when no table entry
    /// starts at that count, or when the entry's first reward is not of type 1.
    /// </summary>
    private int GetLoginBonusCard()
    {
        int loginEventId = GetLoginBonusTemaplteaID();
        Tm_loginbonus_list item = ZALDENEXApp.SharedInstance.ParamManager.GetTmLoginBonusList(loginEventId, false );
        if (item == null) {
            return 0;
        }
        if( item.bonus_start_count == 0 ) {
            return 0;
        }
        Tm_loginbonus_bonus_list bonusItem = Array.Find( m_TmLoginBonusBonusListAry, i => i.loginbonus_template_id == loginEventId && item.bonus_start_count == i.start_count );

        if (bonusItem == null)
        {
            return 0;
        }

        if (bonusItem.type_0 != 1)
        {
            // カードのみ
            return 0;
        }

        return bonusItem.template_id_0;
    }
    
    public void UpdateFrom(RocPlayerAsync rocPlayerAsync)
    {
        m_List.UpdateFrom(rocPlayerAsync);
    }

    public void UpdateFrom(RocPresentList rocPresentList)
    {
        if (rocPresentList == null)
        {
            return;
        }

        m_List.UpdateFrom(rocPresentList);
    }

    /// <summary>
    /// The login bonus is recorded first. The present is then merged by its Index: an existing
    /// entry is updated in place, otherwise a new one is added.
    /// </summary>
    public void UpdateFrom(bool loginBonus,RocPresentInfo rocPresentInfo)
    {
        if(loginBonus)
        {
            HoleBonusPresent(rocPresentInfo);
        }
        PresentInfo info = m_List.GetInfoByIndex(rocPresentInfo.Index);
        if(info != null)
        {
            info.SetInfo(rocPresentInfo);
        }
        else
        {
            m_List.AddInfo(rocPresentInfo);
        }
    }

    public void UpdateFrom(RocPresentSend rocPresentSend)
    {

    }

    public void UpdateFrom(RocPresentGain rocPresentGain)
    {
        // 獲得したオブジェクトを保存。ただし、全バラバラに保存しないとトレード機能が使えない。
        for (int i = 0; i < rocPresentGain.CardList.Length; i++ ) {
            m_gainedCard.Add(rocPresentGain.CardList[i]);
        }

        for (int i = 0; i < rocPresentGain.ItemList.Length; i++) {
            if (!CollectItemValue(rocPresentGain.ItemList[i], m_gainedItem)) {
                m_gainedItem.Add(rocPresentGain.ItemList[i]);
            }
        }

        for (int i = 0; i < rocPresentGain.EquipList.Length; i++) {
            m_gainedEquip.Add(rocPresentGain.EquipList[i]);
        }

        for (int i = 0; i < rocPresentGain.ValueList.Length; i++)
        {
            if (!CollectItemValue(rocPresentGain.ValueList[i], m_gainedValue))
            {
                m_gainedValue.Add(rocPresentGain.ValueList[i]);
            }
        }

        // Only the highest MaxHp is kept, so several HP entries in one gain count as a single
        // growth.
        for (int i = 0; i < rocPresentGain.HpList.Length; i++) {
            if (m_nowHP < rocPresentGain.HpList[i].MaxHp) {
                m_nowHP = rocPresentGain.HpList[i].MaxHp;
            }
        }

        // The achievement check runs before the delete because it reads the entry that the delete
        // removes.
        foreach (int idx in rocPresentGain.GainIndexList)
        {
            CheckAchievement(idx);
            DeletePresentInfo(idx);
        }
    }

    /// <summary>
    /// Merges into the existing entry with the same template id and type. The smallest OldValue and
    /// the largest NowValue are kept, so the entry spans from before the first gain to after the
    /// last. Example: 10→15 and then 15→20 become 10→20. The stored object is changed in place;
    /// false means no match, so the caller adds the entry.
    /// </summary>
    private bool CollectItemValue(RocValueInfo rocValueInfo, List<RocValueInfo> valueInfoList)
    {
        for (int i = 0; i < valueInfoList.Count; i++) {
            if (valueInfoList[i].ItemTemplateId == rocValueInfo.ItemTemplateId
                && valueInfoList[i].Type == rocValueInfo.Type) {
                if (valueInfoList[i].OldValue > rocValueInfo.OldValue) {
                    valueInfoList[i].OldValue = rocValueInfo.OldValue;
                }
                if (valueInfoList[i].NowValue < rocValueInfo.NowValue) {
                    valueInfoList[i].NowValue = rocValueInfo.NowValue;
                }

                return true;
            }
        }

        return false;
    }

    public void UpdateFrom(RocFriendConsumePointResult rocFriendConsumePointResult)
    {
        // Only the last entry of the list is kept; an empty list leaves the previous result.
        foreach (RocPresentInfo  info in rocFriendConsumePointResult.PresentInfoList)
            {
                m_LotResult = info;
            }
    }



    /// <summary>
    /// Paging only moves the local index and sends no request; the callback receives true when the
    /// index moved.
    /// </summary>
    public void RequestNextPresentList(Action<bool> didLoad)
    {
        if(isNext)
        {
            m_Index++;
            didLoad(true);
        }
        else
        {
            didLoad(false);
        }
    }

    public void RequestPrevPresentList(Action<bool> didLoad)
    {
        if(isPrev)
        {
            m_Index--;
            didLoad(true);
        }
        else
        {
            didLoad(false);
        }
    }

    private void RequestGetPresentList(int index, Action<bool> didLoad)
    {
        ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGetList(index, LIST_PAR_INDEX, (success) =>
            {
                didLoad(success);
            });
    }
    
    /// <summary>
    /// The server is asked only when the present has not been checked yet or its details are empty;
    /// otherwise the callback fires at once with true.
    /// </summary>
    public void RequestGetPresentInfo(PresentInfo info, Action<bool> didLoad)
    {
        if (info.isChecked && !info.isInfoEmpty)
        {
            didLoad(true);
        }
        else
        {
            ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGetInfo(info.index, (success) =>
            {
                didLoad(success);
            });
        }
    }

    public void RequestRecievePresent(PresentInfo info, Action<bool> didLoad)
    {
        ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGain(info.index, (success) =>
        {
            didLoad(success);
        });
    }

    /// <summary>
    /// Starts at page 0 and brackets the page fetches with StartCollect and EndCollect. EndCollect
    /// runs whether the fetch succeeded or not, and a null callback is allowed.
    /// </summary>
    public void RequestGetListAll(Action<bool> didLoad)
    {
        m_Index = 0;
        m_List.StartCollect();
        SplitGetList(0, (success) =>
        {
            m_List.EndCollect();
            if(didLoad != null)
            {
                didLoad(success);
            }
        });
    }
                                  
    /// <summary>
    /// On an empty box it returns (false, false) without any request; the second flag reports
    /// whether a gain was attempted. The gained lists and the HP baseline are reset before any page
    /// is fetched.
    /// </summary>
    public void RequestAllRecieve(Action<bool, bool> didLoad)
    {
        if (ItemNum <= 0)
        {
            didLoad(false, false);
            return;
        }

        m_gainedCard.Clear();
        m_gainedItem.Clear();
        m_gainedEquip.Clear();
        m_gainedValue.Clear();
        m_oldHP = GameMng.Inst.PlayerInfo.HPMax;
        m_nowHP = m_oldHP;

        RequestGetListAll((isLoad) =>
        {
            if (!isLoad)
            {
                didLoad(false, false);
                return;
            }

            // Server error dialogs are suppressed for the whole gain chain and turned back on only
            // in SplitGain's final callback.
            ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;

            // Takes a snapshot of the present indices, so the pages stay stable while each gain
            // deletes entries from the live list.
            m_List.IndexCache();
            SplitGain(0, true, (success) =>
            {
                ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                m_List.Clear();
                if(success)
                {
                    didLoad(success, true);
                }
                else
                {
                    // 一つでも成功してる場合はplayer_syncが飛ばないのでここで取りに行かないと
                    // 表示がおかしくなる
                    AccessMng.RequestSynchroPlayerData((isSynchro) =>
                    {
                        // The callback waits for the sync to finish, so the caller sees updated
                        // data even after a partial failure.
                        didLoad(success, true);
                    });
                }
            });
        });
    }

    /// <summary>
    /// Sends one gain request per cached page, one after another. It goes on after a failure, and
    /// the result is the AND of all the results. Example: with 3 pages where the second fails, all
    /// three are sent and the result is false.
    /// </summary>
    private void SplitGain(int index, bool gainResult, Action<bool> didLoad)
    {
        if (index >= GetIndexNum(m_List.CacheNum) )
        {
            didLoad(gainResult);
            return;
        }

        ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGain(m_List.GetGainListFromIndexCache(index), (success) =>
        {
            SplitGain(index + 1, gainResult && success, didLoad);
        });
    }
    
    private void SplitGetList(int index, Action<bool> didLoad)
    {
        // The index > 0 test makes sure page 0 is always requested, even when ItemNum is still 0.
        // ItemNum is read again at each step, so the total reported by a response sets how many
        // pages follow.
        if (index >= GetIndexNum() && index > 0)
        {
            didLoad(true);
            return;
        }

        RequestGetPresentList(index, (success) =>
        {
            // The first failed page ends the chain with false, and no further pages are requested.
            if (success == null || success == false)
            {
                didLoad(false);
                return;
            }
            
            SplitGetList(index + 1, didLoad);
        });
    }

    public void RequesetSendPresent(int playerId, string msg, AttachmentEncoder encode, Action<bool> didLoad)
    {
        ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentSend(playerId, msg, encode, (isSend) =>
        {
            if (!isSend)
            {
                didLoad(false);
                return;
            }

            // After a successful send the player data is synced again, and the caller gets the
            // result of that sync.
            AccessMng.RequestSynchroAfterPresent((success) =>
            {
                didLoad(success);
            });
        });
    }
}
