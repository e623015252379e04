// Stand-in for the Adjust SDK (com.adjust.sdk): keeps the start config and the tracked events; sends nothing.
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
	public class Adjust : MonoBehaviour
	{
		private static AdjustConfig ms_Config;
		private static List<AdjustEvent> ms_TrackedEvents = new List<AdjustEvent>();

		/// <summary>When set, the component does not start by itself and start() is called instead.</summary>
		public bool startManually;

		public static void start( AdjustConfig config )
		{
			ms_Config = config;
		}

		public static void trackEvent( AdjustEvent ev )
		{
			ms_TrackedEvents.Add( ev );
		}
	}
}
