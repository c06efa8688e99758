// Stand-in for the Unity engine's AudioSource and AudioClip (engine stand-in; not the real engine).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;

		// No sound here: playing is logged.
		public void Play()
		{
			Debug.Log("Play " + (clip != null ? clip.name : gameObject.name));
		}
	}
}
