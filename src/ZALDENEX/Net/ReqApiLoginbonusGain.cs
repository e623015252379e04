namespace ZALDENEX.Net
{
	/// <summary>REQ_API_LOGINBONUS_GAIN (only the common fields)</summary>
	public class ReqApiLoginbonusGain : ReqApiBase
	{
	}
}
