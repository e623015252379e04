/*
 * Posts one string, devicetoken, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_USER_LOGIN</summary>
	public class ReqApiUserLogin : ReqApiBase
	{
		public string devicetoken;
	}
}
