// Stand-in for the Unity engine's NavMeshAgent (engine stand-in; not the real engine).
namespace UnityEngine
{
	// No navigation mesh: the agent walks straight to its destination.
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;

		Vector3 target;
		bool moving;

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			moving = true;
			return true;
		}

		// Called by the engine driver each frame while enabled: steps towards the destination, facing it.
		void Update()
		{
			if (!moving)
				return;
			Vector3 d = target - transform.position;
			float dist = d.magnitude;
			float step = speed * Time.deltaTime;
			if (dist <= step) {
				transform.position = target;
				moving = false;
				return;
			}
			transform.position = transform.position + d * (step / dist);
			if (d.x != 0f || d.z != 0f)
				transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0f, d.z));
		}
	}
}
