using System;
using System.Collections;
using ZALDENEX.Net;

/// <summary>The card hunt.</summary>
public class ZALDENEXNetAPIHunt
{
	/// <summary>Failures after which a hunt result has to be sent again after a reboot.</summary>
	public enum EErrType
	{
		eNone,
		eAppUpdate,		// the server asks for a newer app
		eMemCache,		// the server lost the running hunt from its cache
	}

	/// <summary>itemIndex: the ticket item used (huntType says which course).</summary>
	public void RequestStart( int huntTemplateId, ServerDefine huntType, int itemIndex, Action<bool, ServerResultCode> didLoad )
	{
		ReqApiHuntStart req = (ReqApiHuntStart)NetCommand.REQ_API_HUNT_START.ToRequest();
		req.hunt_template_id = huntTemplateId;
		req.hunt_type = (int)huntType;
		req.item_index = itemIndex;
		req.ConnectToServer( res => {
			didLoad( !res.IsError, res.ResultCode );
		} );
	}

	/// <summary>The fever effect of the hunt has been shown (the hunt's RocHunt comes back with it shown).</summary>
	public void RequestHuntfeverEffect( int huntTemplateId, Action<bool> didEnd )
	{
		ReqApiHuntfeverEffect req = (ReqApiHuntfeverEffect)NetCommand.REQ_API_HUNTFEVER_EFFECT.ToRequest();
		req.hunt_template_id = huntTemplateId;
		req.ConnectToServer( res => didEnd( !res.IsError ) );
	}

	/// <summary>
	/// Ends the running hunt; the quest being checked (HRQuestCheck), if any, is reported with it.
	/// </summary>
	public void RequestHuntEnd( int stageIdx, ArrayList newCardList, SendHuntInfo sendInfo, int[] casinoDrumList, int huntTime, int[] reliefList, Action<bool, EErrType> didEnd )
	{
		int questId = 0;
		int campaignId = 0;
		int campaignQuestId = 0;
		HRQuestCheck questCheck = HRQuestCheck.Find();
		if( questCheck != null && questCheck.isExec ) {
			if( questCheck.QuestInfo.IsCampaign ) {
				CampaignQuestInfo campaignInfo = (CampaignQuestInfo)questCheck.QuestInfo;
				campaignId = campaignInfo.CampaignID;
				campaignQuestId = campaignInfo.ID;
			} else {
				questId = questCheck.QuestInfo.ID;
			}
		}
		RequestHuntEnd( stageIdx, newCardList, sendInfo, casinoDrumList, questId, campaignId, campaignQuestId, huntTime, reliefList, didEnd );
	}

	/// <summary>
	/// newCardList holds the HuntCardGetInfo of the cards won; their hunt card indexes are sent.
	/// </summary>
	public void RequestHuntEnd( int stageIdx, ArrayList newCardList, SendHuntInfo sendInfo, int[] casinoDrumList, int questId, int campaignTemplateId, int campaignQuestTemplateId, int huntTime, int[] reliefList, Action<bool, EErrType> didEnd )
	{
		ReqApiHuntEnd req = (ReqApiHuntEnd)NetCommand.REQ_API_HUNT_END.ToRequest();
		req.stage_index = stageIdx;
		req.card_index_list = new int[newCardList.Count];
		for( int i = 0; i < newCardList.Count; i++ ) {
			req.card_index_list[i] = ( (HuntCardGetInfo)newCardList[i] ).HuntCardInfo.Index;
		}
		req.casino_drum_list = casinoDrumList;
		req.relief_list = reliefList;
		req.hunt_time = huntTime;
		req.quest_template_id = questId;
		req.campaign_template_id = campaignTemplateId;
		req.campaign_quest_template_id = campaignQuestTemplateId;
		req.killed_list = sendInfo.KilledList;
		req.bonus_list = sendInfo.BonusList;
		req.break_list = sendInfo.BreakList;
		req.gimmick_list = sendInfo.GimmickList;
		req.damage_count = sendInfo.DamageCount;
		req.miss_shot_count = sendInfo.MissShotCount;
		req.ConnectToServer( res => {
			EErrType type = EErrType.eNone;
			if( res.ResultCode == ServerResultCode.ERR_APP_VERSIONUP ) {
				type = EErrType.eAppUpdate;
			} else if( res.ResultCode == ServerResultCode.ERR_MEMCACHE ) {
				type = EErrType.eMemCache;
			}
			didEnd( !res.IsError, type );
		} );
	}
}
