/*
 * Sends the two icon requests through ZALDENEXNetAPI.Send, which reports the outcome to didEnd;
 * only the set request carries a value, the chosen icon template id.
 */
using System;
using ZALDENEX.Net;

/// <summary>Player icons (avatars).</summary>
public class ZALDENEXNetAPIIcon
{
	public void RequestApiIconGetList( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_ICON_GET_LIST.ToRequest(), didEnd );
	}

	public void RequestApiIconSet( int iconTemplateId, Action<bool> didEnd )
	{
		ReqApiIconSet req = (ReqApiIconSet)NetCommand.REQ_API_ICON_SET.ToRequest();
		req.icon_template_id = iconTemplateId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
