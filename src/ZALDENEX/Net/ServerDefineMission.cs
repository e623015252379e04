namespace ZALDENEX.Net
{
	/// <summary>
	/// Mission-table constants of the server. MissionFloorArea reads them as ServerDefine.X
	/// through a using alias, since the ServerDefine enum cannot hold nested types.
	/// </summary>
	public static class ServerDefineMission
	{
		/// <summary>When a room's follow-up event fires (event_occur).</summary>
		public enum OCCUR_EVENT
		{
			ALL = 1,
			WIN = 2,
			LOSE = 3,
		}

		/// <summary>Room event kind (event_type).</summary>
		public enum MISSION_EVENT_TYPE
		{
			CLEAR = 1,
			CAMP = 2,
			SHORTCUT = 3,
		}
	}
}
