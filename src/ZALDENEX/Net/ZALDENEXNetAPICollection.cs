using System;
using ZALDENEX.Net;

/// <summary>The card collection (zukan).</summary>
public class ZALDENEXNetAPICollection
{
	/// <summary>
	/// Every collection page; the reply comes as one RocCollectionCardlist per page. isIssue is
	/// passed on to the server (is_issue 1/0).
	/// </summary>
	public void RequestCollectionGetCardListAll( bool isIssue, Action<bool> didEnd )
	{
		ReqApiCollectionGetCardlistAll req = (ReqApiCollectionGetCardlistAll)NetCommand.REQ_API_COLLECTION_GET_CARDLIST_ALL.ToRequest();
		req.is_issue = isIssue ? 1 : 0;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
