/*
 * Wraps the gear requests. Every method builds its request through NetCommand.ToRequest, casts it
 * to the matching ReqApi type, sets its fields from the arguments and sends it with
 * ZALDENEXNetAPI.Send.
 */
using System;
using ZALDENEX.Net;

/// <summary>Equipment (gear).</summary>
public class ZALDENEXNetAPIEquip
{
	/// <summary>
	/// Takes no arguments, so the list request goes out as built.
	/// </summary>
	public void RequestEquipGetList( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_EQUIP_GET_LIST.ToRequest(), didEnd );
	}

	/// <summary>
	/// Sends every given equipment index in one request.
	/// </summary>
	public void RequestEquipDispose( int[] equipIndexList, Action<bool> didEnd )
	{
		ReqApiEquipDispose req = (ReqApiEquipDispose)NetCommand.REQ_API_EQUIP_DISPOSE.ToRequest();
		req.equip_index_list = equipIndexList;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>
	/// needGP and execLevelupNum go to the server as the caller gives them. This method does not
	/// compute or check the cost.
	/// </summary>
	public void RequestLevelup( int equipIndex, int levelKitItemID, int[] sacrificeEquipIndexList, int needGP, int execLevelupNum, Action<bool> didEnd )
	{
		ReqApiEquipLevelup req = (ReqApiEquipLevelup)NetCommand.REQ_API_EQUIP_LEVELUP.ToRequest();
		req.equip_index = equipIndex;
		req.levelup_kit_item_id = levelKitItemID;
		req.sacrifice_equip_index_list = sacrificeEquipIndexList;
		req.need_gp = needGP;
		req.exec_levelup_num = execLevelupNum;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Clears the "new" mark of the listed equipment.</summary>
	public void RequestEquipIsNew( int[] equipIndexList, Action<bool> didEnd )
	{
		ReqApiEquipIsNew req = (ReqApiEquipIsNew)NetCommand.REQ_API_EQUIP_IS_NEW.ToRequest();
		req.equip_index_list = equipIndexList;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Toggles the favourite mark of the listed equipment.</summary>
	public void RequestEquipFavorite( int[] equipIndexList, Action<bool> didEnd )
	{
		ReqApiEquipFavorite req = (ReqApiEquipFavorite)NetCommand.REQ_API_EQUIP_FAVORITE.ToRequest();
		req.equip_index_list = equipIndexList;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
