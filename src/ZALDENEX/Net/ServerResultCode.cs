namespace ZALDENEX.Net
{
	/// <summary>
	/// Result code in slot 0 of every server reply. NETWORK_ERROR is never sent by the server: the
	/// client sets it when no readable reply arrived.
	/// </summary>
	public enum ServerResultCode
	{
		NETWORK_ERROR = -1,
		SUCCESS = 0,
		FAILURE = 1,
		ERR_MAINTENANCE = 2,
		ERR_APP_VERSIONUP = 3,
		ERR_MEMCACHE = 4,
		ERR_PLAYER_BADREQUEST = 10,
		ERR_PLAYER_DUPLICATE_NAME = 11,
		ERR_NGWORD = 12,
		ERR_INVITE_INVALID = 13,
		ERR_PURCHASE_EXISTS = 20,
	}
}
