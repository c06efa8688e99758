// Stand-in for the Unity engine's RenderSettings (engine stand-in; not the real engine).
namespace UnityEngine
{
	// The scene's sky material (the host sets one) and ambient light.
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

		internal static void ResetState()
		{
			skybox = null;
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		}
	}
}
