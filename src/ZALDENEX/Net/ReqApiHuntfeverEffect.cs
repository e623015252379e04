namespace ZALDENEX.Net
{
	/// <summary>REQ_API_HUNTFEVER_EFFECT: the hunt whose fever effect has been shown</summary>
	public class ReqApiHuntfeverEffect : ReqApiBase
	{
		public int hunt_template_id;
	}
}
