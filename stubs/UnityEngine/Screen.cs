// Stand-in for the Unity engine's Screen (engine stand-in; not the real engine).
namespace UnityEngine
{
	// The host sets the size; 1280x720 until it does.
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;

		internal static void ResetState()
		{
			width = 1280;
			height = 720;
		}
	}
}
