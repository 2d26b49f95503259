// Stand-in for UnityEngine's Random (the engine is not available).
namespace UnityEngine
{
	public sealed class Random
	{
		// Seeded from the clock once per start of the program, as the engine does; a test that needs a
		// fixed sequence sets the seed.
		private static int s_Seed = System.Environment.TickCount;
		private static System.Random s_Rng = new System.Random(s_Seed);

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Rng = new System.Random(value);
			}
		}

		// A float in 0..1 (both ends included).
		public static float value
		{
			get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); }
		}

		// A float between min and max (both ends included).
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// An int from min up to but not including max; min when max <= min.
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return s_Rng.Next(min, max);
		}
	}
}
