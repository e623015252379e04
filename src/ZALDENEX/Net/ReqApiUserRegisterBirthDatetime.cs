/*
 * Posts one int, birth_type, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_USER_REGISTER_BIRTH_DATETIME</summary>
	public class ReqApiUserRegisterBirthDatetime : ReqApiBase
	{
		public int birth_type;
	}
}
