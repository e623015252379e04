/*
 * Wraps the card re-death and ability reset requests. Each method casts the request from
 * NetCommand.ToRequest to its concrete type, fills its fields and passes it to
 * ZALDENEXNetAPI.Send, which reports success to didEnd.
 */
using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPICard
{
	/// <summary>Re-death, first step: the sacrifices are consumed.</summary>
	public void RequestCardReincarnatPrepare( int uniqueCardID, int[] sacrificeIdAry, Action<bool> didEnd )
	{
		ReqApiCardReincarnatPrepare req = (ReqApiCardReincarnatPrepare)NetCommand.REQ_API_CARD_REINCARNAT_PREPARE.ToRequest();
		req.unique_card_id = uniqueCardID;
		req.sacrifice_card_list = sacrificeIdAry;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>
	/// Sends only the card id, because the sacrifices go with RequestCardReincarnatPrepare, the
	/// first step.
	/// </summary>
	public void RequestCardReincarnat( int uniqueCardID, Action<bool> didEnd )
	{
		ReqApiCardReincarnat req = (ReqApiCardReincarnat)NetCommand.REQ_API_CARD_REINCARNAT.ToRequest();
		req.unique_card_id = uniqueCardID;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>useItemFlg 0: spend the reset item at itemIndex, 1: spend coins.</summary>
	public void RequestCardAbilityReset( int uniqueCardID, int[] abilityIndexList, int useItemFlg, int itemIndex, Action<bool> didEnd )
	{
		ReqApiCardAbilityReset req = (ReqApiCardAbilityReset)NetCommand.REQ_API_CARD_ABILITY_RESET.ToRequest();
		req.unique_card_id = uniqueCardID;
		req.ability_index_list = abilityIndexList;
		req.use_item_flg = useItemFlg;
		// itemIndex is sent even when useItemFlg is 1.
		req.item_index = itemIndex;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
