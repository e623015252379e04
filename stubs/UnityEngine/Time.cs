// Stand-in for the Unity engine (headless): Time, game time advanced by the frame driver; realtimeSinceStartup is the real
// clock, but never behind the frames run (frames run faster than a device shows them).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static float s_time, s_deltaTime, s_unscaledDeltaTime;
		static double s_framesTime, s_clockBase;
		static int s_frameCount;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		public static float smoothDeltaTime { get { return s_deltaTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
		public static int frameCount { get { return s_frameCount; } }
		public static float realtimeSinceStartup { get { return (float)System.Math.Max(s_clock.Elapsed.TotalSeconds - s_clockBase, s_framesTime); } }

		internal static void BeginFrame(float step)
		{
			s_frameCount++;
			s_unscaledDeltaTime = step;
			s_framesTime = System.Math.Max(s_framesTime + step, s_clock.Elapsed.TotalSeconds - s_clockBase);
			s_deltaTime = step * timeScale;
			s_time += s_deltaTime;
		}

		internal static void Reset()
		{
			s_time = s_deltaTime = s_unscaledDeltaTime = 0f;
			s_framesTime = 0;
			s_clockBase = s_clock.Elapsed.TotalSeconds;
			s_frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
