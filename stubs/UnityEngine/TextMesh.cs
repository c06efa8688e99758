// Stand-in for the Unity engine's TextMesh (engine stand-in; not the real engine).
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text = "";
	}
}
