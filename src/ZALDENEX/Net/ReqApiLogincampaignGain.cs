namespace ZALDENEX.Net
{
	/// <summary>REQ_API_LOGINCAMPAIGN_GAIN (only the common fields)</summary>
	public class ReqApiLogincampaignGain : ReqApiBase
	{
	}
}
