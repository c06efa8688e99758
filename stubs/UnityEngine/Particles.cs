// Stand-in for the Unity engine's legacy particles and ParticleSystem (engine stand-in; not the real engine).
// Nothing is drawn: the fields are only kept.
namespace UnityEngine
{
	public sealed class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public sealed class ParticleAnimator : Component
	{
		public bool autodestruct;
	}

	public sealed class ParticleSystem : Component
	{
	}
}
