// Stand-in for the Adjust SDK (com.adjust.sdk): the settings handed to Adjust.start.
using System;

namespace com.adjust.sdk
{
	public class AdjustConfig
	{
		private string m_AppToken;
		private AdjustEnvironment m_Environment;
		private AdjustLogLevel m_LogLevel;
		private Action<AdjustAttribution> m_AttributionChanged;
		private string m_SceneName;

		public AdjustConfig( string appToken, AdjustEnvironment environment )
		{
			m_AppToken = appToken;
			m_Environment = environment;
		}

		public void setLogLevel( AdjustLogLevel logLevel )
		{
			m_LogLevel = logLevel;
		}

		/// <summary>sceneName names the GameObject the SDK would send the callback to.</summary>
		public void setAttributionChangedDelegate( Action<AdjustAttribution> callback, string sceneName )
		{
			m_AttributionChanged = callback;
			m_SceneName = sceneName;
		}
	}
}
