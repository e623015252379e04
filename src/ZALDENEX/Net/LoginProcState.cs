namespace ZALDENEX.Net
{
	/// <summary>
	/// Login progress as the title screen reads it from LoginData.NowState.
	/// </summary>
	public static class LoginProcState
	{
		/// <summary>No player exists on the server yet: the player has to register by hand.</summary>
		public const ZALDENEX.LoginData.State REGISTERMANUAL = ZALDENEX.LoginData.State.New;
	}
}
