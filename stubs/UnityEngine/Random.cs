// Stand-in for the Unity engine (headless): Random, a seedable pseudo-random source.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed = System.Environment.TickCount;
		static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// [0, 1] inclusive, as in Unity.
		public static float value { get { return (float)(s_Rng.Next(0, 0x1000001) / (double)0x1000000); } }

		// Float range: min and max inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// Int range: min inclusive, max exclusive (min when max <= min).
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
	}
}
