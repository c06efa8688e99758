// Stand-in for the Unity engine's Rigidbody (engine stand-in; not the real engine).
namespace UnityEngine
{
	// Moved by Physics.Simulate each fixed step. There is no gravity here.
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool freezeRotation;
		public float mass = 1f;
		public float drag;
		public RigidbodyConstraints constraints;

		// Velocity change from Force/Acceleration, applied at the next fixed step.
		internal Vector3 pending;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode) {
			case ForceMode.Impulse:
				velocity = velocity + force * (1f / mass);
				break;
			case ForceMode.VelocityChange:
				velocity = velocity + force;
				break;
			case ForceMode.Acceleration:
				pending = pending + force * Time.fixedDeltaTime;
				break;
			default:
				pending = pending + force * (Time.fixedDeltaTime / mass);
				break;
			}
		}

		public void MoveRotation(Quaternion rot)
		{
			transform.rotation = rot;
		}
	}
}
