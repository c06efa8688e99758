// Stand-in for the Unity engine's ConstantForce (engine stand-in; not the real engine).
namespace UnityEngine
{
	// Read by Physics.Simulate: accelerates the object's Rigidbody each fixed step.
	public sealed class ConstantForce : Behaviour
	{
		public Vector3 force;
		// In the object's local frame.
		public Vector3 relativeForce;
	}
}
