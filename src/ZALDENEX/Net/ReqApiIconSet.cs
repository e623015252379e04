/*
 * Posts one int, icon_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_ICON_SET</summary>
	public class ReqApiIconSet : ReqApiBase
	{
		public int icon_template_id;
	}
}
