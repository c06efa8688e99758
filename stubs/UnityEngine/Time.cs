// Stand-in for the Unity engine's Time (engine stand-in; not the real engine).
namespace UnityEngine
{
	// The frame clock; the Engine driver advances it.
	public static class Time
	{
		// Kept in double so that many small steps add up exactly enough to compare with waits.
		internal static double timeD;
		internal static double realtimeD;
		static float scale = 1f;

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float realtimeSinceStartup {
			get { return (float)realtimeD; }
		}

		public static float timeScale {
			get { return scale; }
			set { scale = value; }
		}

		public static float fixedDeltaTime {
			get { return 0.02f; }
		}

		public static float maximumDeltaTime {
			get { return 0.3333333f; }
		}

		public static int frameCount { get; internal set; }

		internal static void ResetState()
		{
			timeD = 0;
			realtimeD = 0;
			scale = 1f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}
}
