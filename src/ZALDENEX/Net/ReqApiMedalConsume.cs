namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MEDAL_CONSUME: the medal shop row (Tm_medal_shop_list item_template_id) to exchange</summary>
	public class ReqApiMedalConsume : ReqApiBase
	{
		public int item_template_id;
	}
}
