// Stand-in for the SmartBeat crash-report plug-in: keeps the switch, the user ID and the extra data; reports nothing.
using System.Collections.Generic;

namespace SmartBeat
{
	public class SmartBeat
	{
		private static bool ms_Enabled;
		private static string ms_UserId;
		private static Dictionary<string, string> ms_ExtraData = new Dictionary<string, string>();

		public static void enable()
		{
			ms_Enabled = true;
		}

		public static void disable()
		{
			ms_Enabled = false;
		}

		public static void setUserId( string userId )
		{
			ms_UserId = userId;
		}

		/// <summary>A later value for the same key replaces the earlier one.</summary>
		public static void addExtraData( string key, string value )
		{
			ms_ExtraData[key] = value;
		}
	}
}
