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

	// The device's state as the host feeds it: tilt.
	public static class Input
	{
		public static Vector3 acceleration { get; set; }

		internal static void ResetState()
		{
			acceleration = Vector3.zero;
		}
	}
}
