/*
 * Walks each class code and object pair of a reply in reply order and routes it by code to
 * PlayerInfo, one of its parts, a GameMng manager or an object already held in NetCaches. For a
 * few codes the command changes the reading, either passed on as a flag or used as a filter.
 */
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Hands every object of a reply to the part of the game state it belongs to. Some classes
	/// come back for several commands, and the command decides how they are read.
	/// </summary>
	public static class NetCommandApply
	{
		/// <summary>
		/// Objects are applied in the order the reply listed them, so a later object can rely on an
		/// earlier one having been applied; an empty reply changes nothing.
		/// </summary>
		public static void Apply( NetCommand cmd, NetResponse res )
		{
			foreach( KeyValuePair<ServerClassCode, IMsgPack> pair in res.ResultObjects ) {
				Apply( cmd, pair.Key, pair.Value );
			}
		}

		private static void Apply( NetCommand cmd, ServerClassCode code, IMsgPack obj )
		{
			// Both singletons must exist before any reply is applied; they are fetched again for
			// every object.
			PlayerInfo player = GameMng.Inst.PlayerInfo;
			NetCaches caches = ZALDENEXNetManager.SharedInstance.NetCaches;
			// There is no default case: a code with no case is skipped without notice.
			switch( code ) {
			// login and player
			case ServerClassCode.RocLogin:
				// The login object updates the locally saved login data first, then the player.
				ZALDENEXApp.SharedInstance.LocalData.Login.UpdateFrom( (RocLogin)obj );
				player.UpdateFrom( (RocLogin)obj );
				break;
			// Each cast holds because NetResponse builds, for each code, the class named like that
			// code.
			case ServerClassCode.RocPlayerSync:			player.UpdateFrom( (RocPlayerSync)obj );			break;
			case ServerClassCode.RocPlayerAsync:		player.UpdateFrom( (RocPlayerAsync)obj );			break;
			case ServerClassCode.RocPlayerStatus:		player.UpdateFrom( (RocPlayerStatus)obj );			break;
			case ServerClassCode.RocPlayerHp:			player.UpdateFrom( (RocPlayerHp)obj );				break;
			case ServerClassCode.RocPlayerTutorial:		player.UpdateFrom( (RocPlayerTutorial)obj );		break;
			case ServerClassCode.RocPlayernameRecommend:	player.UpdateFrom( (RocPlayernameRecommend)obj );	break;
			case ServerClassCode.RocValueInfo:			player.UpdateFrom( (RocValueInfo)obj );				break;
			// Point info updates the cached RocPlayerSync, not PlayerInfo, so a RocPlayerSync must
			// already be in NetCaches; the indexer returns null for a class that has not arrived.
			case ServerClassCode.RocPointInfo:
				( (RocPlayerSync)caches[ServerClassCode.RocPlayerSync] ).UpdateFrom( (RocPointInfo)obj );
				break;
			// Friend info goes to both cached player objects with the command, so both classes
			// must already be cached.
			case ServerClassCode.RocFriendInfo:
				( (RocPlayerSync)caches[ServerClassCode.RocPlayerSync] ).UpdateFrom( cmd, (RocFriendInfo)obj );
				( (RocPlayerAsync)caches[ServerClassCode.RocPlayerAsync] ).UpdateFrom( cmd, (RocFriendInfo)obj );
				break;
			// Only the cached RocPlayerAsync takes the friend info list.
			case ServerClassCode.RocFriendInfoList:
				( (RocPlayerAsync)caches[ServerClassCode.RocPlayerAsync] ).UpdateFrom( (RocFriendInfoList)obj );
				break;
			case ServerClassCode.RocCoinShop:			player.Shop.UpdateFrom( (RocCoinShop)obj );			break;
			case ServerClassCode.RocCoinBonusEvent:		player.CoinBonusEvent.UpdateFrom( (RocCoinBonusEvent)obj );	break;
			case ServerClassCode.RocItemList:			player.Value.Item.UpdateFrom( (RocItemList)obj );	break;
			case ServerClassCode.RocIconList:			player.Icon.UpdateFrom( (RocIconList)obj );			break;
			case ServerClassCode.RocIcon:				player.Icon.UpdateFrom( (RocIcon)obj );				break;
			case ServerClassCode.RocCollectionCardlist:	player.Collection.UpdateFrom( (RocCollectionCardlist)obj );	break;
			// cards, decks, equipment
			case ServerClassCode.RocCardList:			player.Card.UpdateFrom( (RocCardList)obj );			break;
			case ServerClassCode.RocCard:				player.Card.UpdateFrom( (RocCard)obj );				break;
			case ServerClassCode.RocCardAbilityReset:	player.Card.UpdateFrom( (RocCardAbilityReset)obj );	break;
			// Fusion, sell, scrap and equip results go to PlayerInfo itself, not to player.Card.
			case ServerClassCode.RocCardFusion:			player.UpdateFrom( (RocCardFusion)obj );			break;
			case ServerClassCode.RocCardSell:			player.UpdateFrom( (RocCardSell)obj );				break;
			case ServerClassCode.RocCardScrap:			player.UpdateFrom( (RocCardScrap)obj );				break;
			case ServerClassCode.RocCardEquip:			player.UpdateFrom( (RocCardEquip)obj );				break;
			case ServerClassCode.RocDeckList:			player.Deck.UpdateFrom( (RocDeckList)obj );			break;
			case ServerClassCode.RocEquip:				player.Equip.UpdateFrom( (RocEquip)obj );			break;
			case ServerClassCode.RocEquipLevelup:		player.Equip.UpdateFrom( (RocEquipLevelup)obj );	break;
			case ServerClassCode.RocEquipList:
				// A dispose reply lists the removed equipment; any other reply is the whole list.
				player.Equip.UpdateFrom( (RocEquipList)obj, cmd == NetCommand.REQ_API_EQUIP_DISPOSE );
				break;
			// presents
			case ServerClassCode.RocPresentList:		player.Present.UpdateFrom( (RocPresentList)obj );	break;
			case ServerClassCode.RocPresentSend:		player.Present.UpdateFrom( (RocPresentSend)obj );	break;
			// Present gain goes to PlayerInfo itself, while the other present classes go to
			// player.Present.
			case ServerClassCode.RocPresentGain:		player.UpdateFrom( (RocPresentGain)obj );			break;
			case ServerClassCode.RocFriendConsumePointResult:	player.Present.UpdateFrom( (RocFriendConsumePointResult)obj );	break;
			// The flag is true only when the object came back from REQ_API_LOGINBONUS_GAIN.
			case ServerClassCode.RocPresentInfo:
				player.Present.UpdateFrom( cmd == NetCommand.REQ_API_LOGINBONUS_GAIN, (RocPresentInfo)obj );
				break;
			// friends and messages
			case ServerClassCode.RocFriendList:
				// Only list pages; FriendMng knows which list it asked for.
				if( cmd == NetCommand.REQ_API_FRIEND_GET_LIST || cmd == NetCommand.REQ_API_FRIEND_GET_REQUEST_LIST ) {
					GameMng.Inst.FriendMng.UpdateFrom( (RocFriendList)obj );
					// FriendMng is updated before the player, and the player's flag is true only
					// for the request list.
					player.UpdateFrom( (RocFriendList)obj, cmd == NetCommand.REQ_API_FRIEND_GET_REQUEST_LIST );
				}
				break;
			case ServerClassCode.RocFriendResult:		GameMng.Inst.FriendMng.UpdateFrom( (RocFriendResult)obj );		break;
			case ServerClassCode.RocFriendCheerResult:	GameMng.Inst.FriendMng.UpdateFrom( (RocFriendCheerResult)obj );	break;
			// Message lists and trade lists each feed their manager first and then the player.
			case ServerClassCode.RocMessageList:
				GameMng.Inst.MessageMng.UpdateFrom( (RocMessageList)obj );
				player.UpdateFrom( (RocMessageList)obj );
				break;
			case ServerClassCode.RocMessageResult:		GameMng.Inst.MessageMng.UpdateFrom( (RocMessageResult)obj );	break;
			case ServerClassCode.RocMessageSendResult:	GameMng.Inst.MessageMng.UpdateFrom( (RocMessageSendResult)obj );	break;
			case ServerClassCode.RocTradeList:
				GameMng.Inst.TradeMng.UpdateFrom( (RocTradeList)obj );
				player.UpdateFrom( (RocTradeList)obj );
				break;
			case ServerClassCode.RocTradeInfo:			GameMng.Inst.TradeMng.UpdateFrom( (RocTradeInfo)obj );		break;
			case ServerClassCode.RocTradeResult:		GameMng.Inst.TradeMng.UpdateFrom( (RocTradeResult)obj );	break;
			case ServerClassCode.RocOtherPlayer:		GameMng.Inst.OtherPlayerMng.UpdateFrom( (RocOtherPlayer)obj );	break;
			// hunt, quests, colosseum, campaign
			case ServerClassCode.RocHuntList:			GameMng.Inst.HuntInfo.UpdateFrom( (RocHuntList)obj );	break;
			case ServerClassCode.RocHunt:				GameMng.Inst.HuntInfo.UpdateFrom( (RocHunt)obj );		break;
			case ServerClassCode.RocHuntStart:			GameMng.Inst.HuntInfo.UpdateFrom( (RocHuntStart)obj );	break;
			case ServerClassCode.RocHuntEnd:			GameMng.Inst.HuntInfo.UpdateFrom( (RocHuntEnd)obj );	break;
			case ServerClassCode.RocMoviePlay:			GameMng.Inst.HuntInfo.UpdateFrom( (RocMoviePlay)obj );	break;
			case ServerClassCode.RocQuestList:			GameMng.Inst.QuestMng.QuestInfoMng.UpdateFrom( (RocQuestList)obj );	break;
			// The quest bonus updates the cards before the decks.
			case ServerClassCode.RocQuestGainBonus:		player.Card.UpdateFrom( (RocQuestGainBonus)obj ); player.Deck.UpdateFrom( (RocQuestGainBonus)obj );	break;
			case ServerClassCode.RocColosseum:			GameMng.Inst.ColosseumMng.UpdateFrom( (RocColosseum)obj );			break;
			case ServerClassCode.RocColosseumBattle:	GameMng.Inst.ColosseumMng.UpdateFrom( (RocColosseumBattle)obj );	break;
			// Campaign classes go to player.Campaign, not to a GameMng manager.
			case ServerClassCode.RocCampaign:			player.Campaign.UpdateFrom( (RocCampaign)obj );				break;
			case ServerClassCode.RocCampaignQuestList:	player.Campaign.UpdateFrom( (RocCampaignQuestList)obj );	break;
			case ServerClassCode.RocCampaignQuest:		player.Campaign.UpdateFrom( (RocCampaignQuest)obj );		break;
			case ServerClassCode.RocCampaignTeam:		player.Campaign.UpdateFrom( (RocCampaignTeam)obj );			break;
			// The flag is true only for REQ_API_CAMPAIGN_GET_ACTIVITY_LOG; any other command gives
			// the participation-list reading.
			case ServerClassCode.RocCampaignActivityList:
				// The activity log and the participation list share the class.
				player.Campaign.UpdateFrom( cmd == NetCommand.REQ_API_CAMPAIGN_GET_ACTIVITY_LOG, (RocCampaignActivityList)obj );
				break;
			}
		}
	}
}
