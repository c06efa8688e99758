// Stand-in for the Unity engine's Light (engine stand-in; not the real engine).
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
	}
}
