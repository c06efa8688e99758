// Stand-in for the Unity engine's Collider and BoxCollider (engine stand-in; not the real engine).
namespace UnityEngine
{
	// Every collider is a box aligned to the world axes; a plain Collider is a unit box.
	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual Vector3 LocalSize { get { return new Vector3(1f, 1f, 1f); } }
		internal virtual Vector3 LocalCenter { get { return new Vector3(0f, 0f, 0f); } }

		// World box: the centre offset and size are scaled by the world scale, the rotation is ignored.
		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(LocalCenter, s);
			Vector3 e = Vector3.Scale(LocalSize, s) * 0.5f;
			e = new Vector3(System.Math.Abs(e.x), System.Math.Abs(e.y), System.Math.Abs(e.z));
			min = c - e;
			max = c + e;
		}

		internal bool Usable {
			get { return this != null && enabled && gameObject.activeInHierarchy; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public Vector3 center;

		internal override Vector3 LocalSize { get { return size; } }
		internal override Vector3 LocalCenter { get { return center; } }
	}
}
