namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_RESEND: the same fields as a send, replacing the trade's lists</summary>
	public class ReqApiTradeResend : ReqApiTradeSend
	{
	}
}
