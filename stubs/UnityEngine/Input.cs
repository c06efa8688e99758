// Stand-in for the Unity engine's Input, Touch and TouchPhase (engine stand-in; not the real engine).
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The device's state as the host feeds it: tilt and touches.
	public static class Input
	{
		static Touch[] current = new Touch[0];

		public static Vector3 acceleration { get; set; }

		public static Touch[] touches {
			get { return current; }
			set { current = value ?? new Touch[0]; }
		}

		public static int touchCount { get { return current.Length; } }

		internal static void ResetState()
		{
			acceleration = Vector3.zero;
			current = new Touch[0];
		}
	}
}
