// Stand-in for the Unity engine's Application (engine stand-in; not the real engine).
namespace UnityEngine
{
	// The running app: an Android device; levels are the scenes the host registered with Engine.RegisterScene.
	public static class Application
	{
		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		// Outside a frame the level loads at once; inside one at the end of the frame.
		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(index, index.ToString());
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(Engine.SceneIndex(name), name);
		}
	}
}
