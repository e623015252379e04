// Stand-in for the Unity engine (headless): Debug, logging to standard output (errors to standard error too).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object s_Lock = new object();

		static void Write(string level, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (s_Lock)
			{
				Console.Out.WriteLine(level == null ? text : level + text);
				Console.Out.Flush();
			}
		}

		public static void Log(object message) { Write(null, message); }
		/// <summary>
		/// The context object is ignored here; Unity keeps it to link the message to that object.
		/// </summary>
		public static void Log(object message, Object context) { Write(null, message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogWarning(object message, Object context) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		public static void LogError(object message, Object context) { Write("[Error] ", message); }
		public static void LogException(Exception e) { Write("[Exception] ", e); }
	}
}
