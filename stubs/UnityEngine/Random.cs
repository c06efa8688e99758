// Stand-in for the Unity engine's Random (engine stand-in; not the real engine).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// A number in 0..1, both ends included.
		public static float value {
			get { return (float)(rng.Next(0, 0x1000001) / (double)0x1000000); }
		}

		// min inclusive, max inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// min inclusive, max exclusive; reversed bounds give a number in (max, min]; equal bounds give min.
		public static int Range(int min, int max)
		{
			if (min < max) {
				return rng.Next(min, max);
			}
			if (min > max) {
				return max + 1 + rng.Next(min - max);
			}
			return min;
		}
	}
}
