using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPIItem
{
	/// <summary>Uses one of the held medicine.</summary>
	public void RequestMedicineUse( Action<bool> didEnd )
	{
		ReqApiItemUse req = (ReqApiItemUse)NetCommand.REQ_API_ITEM_USE.ToRequest();
		req.item_index = GameMng.Inst.PlayerInfo.Value.Item.Medicine.ItemIndex;
		req.use_num = 1;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>
	/// Gives drinks (gems) to a card: an ability gem replaces the ability in deleteAbilitySlot,
	/// any other gem raises the status it is for.
	/// </summary>
	public void RequestItemConsumeGem( CocktailDefine.EStatus status, int itemIdx, int useNum, int uniqueCardID, int deleteAbilitySlot, Action<bool> didEnd )
	{
		if( status == CocktailDefine.EStatus.eAbility ) {
			ReqApiItemConsumeGemAbility req = (ReqApiItemConsumeGemAbility)NetCommand.REQ_API_ITEM_CONSUME_GEM_ABILITY.ToRequest();
			req.item_index = itemIdx;
			req.use_num = useNum;
			req.unique_card_id = uniqueCardID;
			req.delete_ability_slot = deleteAbilitySlot;
			ZALDENEXNetAPI.Send( req, didEnd );
		} else {
			ReqApiItemConsumeGemParam req = (ReqApiItemConsumeGemParam)NetCommand.REQ_API_ITEM_CONSUME_GEM_PARAM.ToRequest();
			req.item_index = itemIdx;
			req.use_num = useNum;
			req.unique_card_id = uniqueCardID;
			req.status = (int)status;
			ZALDENEXNetAPI.Send( req, didEnd );
		}
	}
}
