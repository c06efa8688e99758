// Stand-in for the Unity engine's Physics, RaycastHit, Collision and ContactPoint (engine stand-in; not the real engine).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	// What one object is told about a contact: collider and gameObject are the other object's.
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}

	// Colliders are world-aligned boxes (see Collider). Simulate moves the bodies and reports new contacts.
	public static class Physics
	{
		// Unordered pair of colliders, compared by instance.
		struct Pair
		{
			readonly Collider a, b;

			public Pair(Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public override bool Equals(object o)
			{
				Pair p = (Pair)o;
				return (ReferenceEquals(a, p.a) && ReferenceEquals(b, p.b)) || (ReferenceEquals(a, p.b) && ReferenceEquals(b, p.a));
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
			}
		}

		static readonly HashSet<Pair> ignored = new HashSet<Pair>();
		static HashSet<Pair> touching = new HashSet<Pair>();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore)
				ignored.Add(new Pair(collider1, collider2));
			else
				ignored.Remove(new Pair(collider1, collider2));
		}

		// The nearest collider the ray enters (a ray starting inside a box does not hit that box).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			float len = direction.magnitude;
			if (len == 0f)
				return false;
			Vector3 dir = direction * (1f / len);
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (!c.Usable)
					continue;
				Vector3 min, max;
				c.GetBox(out min, out max);
				float t;
				Vector3 n;
				if (!Enter(origin, dir, min, max, out t, out n) || t <= 0f || t > maxDistance)
					continue;
				if (found && t >= hitInfo.distance)
					continue;
				found = true;
				hitInfo = new RaycastHit { collider = c, point = origin + dir * t, normal = n, distance = t };
			}
			return found;
		}

		// Colliders whose box comes within radius of the position.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> result = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (!c.Usable)
					continue;
				Vector3 min, max;
				c.GetBox(out min, out max);
				if ((Closest(position, min, max) - position).magnitude <= radius)
					result.Add(c);
			}
			return result.ToArray();
		}

		// One fixed step, called by the engine driver.
		internal static void Simulate(float dt)
		{
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			HashSet<Pair> now = new HashSet<Pair>();
			// Unlike Unity, this stub applies no gravity and never turns a body. It also never
			// pushes bodies apart, so a moving body passes through other colliders, and they are
			// only told of the contact through OnCollisionEnter.
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				if (body == null || body.isKinematic || !body.gameObject.activeInHierarchy)
					continue;
				Transform tr = body.transform;
				Vector3 accel = new Vector3(0f, 0f, 0f);
				ConstantForce cf = body.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled)
					accel = (cf.force + tr.rotation * cf.relativeForce) * (dt / body.mass);
				Vector3 v = body.velocity + accel + body.pending;
				body.pending = new Vector3(0f, 0f, 0f);
				if (body.drag > 0f)
					v = v * System.Math.Max(0f, 1f - body.drag * dt);
				body.velocity = v;

				// Only the position freeze bits are read here. The rotation bits have no effect
				// because rotation is never changed.
				int frozen = (int)body.constraints;
				Vector3 step = v * dt;
				step = new Vector3((frozen & 2) != 0 ? 0f : step.x, (frozen & 4) != 0 ? 0f : step.y, (frozen & 8) != 0 ? 0f : step.z);
				Vector3 from = tr.position;
				tr.position = from + step;

				Collider own = OwnCollider(body);
				if (own == null)
					continue;
				Vector3 omin, omax;
				own.GetBox(out omin, out omax);
				Vector3 ext = (omax - omin) * 0.5f;
				Vector3 to = (omin + omax) * 0.5f;
				Vector3 start = to - (tr.position - from);
				foreach (Collider other in colliders) {
					if (!own.Usable || !body.gameObject.activeInHierarchy)
						break;
					if (!other.Usable || IsSelfOrChild(other.transform, tr))
						continue;
					Pair pair = new Pair(own, other);
					if (ignored.Contains(pair) || now.Contains(pair))
						continue;
					Vector3 bmin, bmax;
					other.GetBox(out bmin, out bmax);
					float t;
					Vector3 n;
					if (!Sweep(start, to, bmin - ext, bmax + ext, out t, out n))
						continue;
					now.Add(pair);
					// A pair still touching from the last step is skipped. Unlike Unity, which
					// also sends OnCollisionStay and OnCollisionExit, this stub only ever sends
					// OnCollisionEnter.
					if (touching.Contains(pair))
						continue;
					Vector3 point = Closest(start + (to - start) * t, bmin, bmax);
					Rigidbody otherBody = other.GetComponent<Rigidbody>();
					Vector3 rel = otherBody != null ? body.velocity - otherBody.velocity : body.velocity;
					Send(own, other, point, n, rel);
					if (other != null && other.gameObject.activeInHierarchy)
						Send(other, own, point, n * -1f, rel * -1f);
				}
			}
			touching = now;
		}

		static Collider OwnCollider(Rigidbody body)
		{
			foreach (Collider c in body.GetComponents<Collider>()) {
				if (c.enabled)
					return c;
			}
			return null;
		}

		// Tells the receiver's object about the other collider.
		static void Send(Collider receiver, Collider other, Vector3 point, Vector3 normal, Vector3 rel)
		{
			Collision collision = new Collision {
				collider = other,
				contacts = new ContactPoint[] { new ContactPoint { point = point, normal = normal } },
				relativeVelocity = rel
			};
			receiver.gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
		}

		static bool IsSelfOrChild(Transform t, Transform root)
		{
			for (; t != null; t = t.parent) {
				if (t == root)
					return true;
			}
			return false;
		}

		// The segment from a to b against a box: the first moment t in 0..1 it is inside, and the face it came
		// through (the face of least depth when it is inside all along). Leaving the box is no contact.
		static bool Sweep(Vector3 a, Vector3 b, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			if (Inside(a, min, max)) {
				t = 0f;
				normal = LeastDepthFace(a, min, max);
				return Inside(b, min, max);
			}
			Vector3 d = b - a;
			float len = d.magnitude;
			if (len == 0f) {
				t = 0f;
				normal = new Vector3(0f, 0f, 0f);
				return false;
			}
			if (!Enter(a, d * (1f / len), min, max, out t, out normal) || t > len)
				return false;
			t /= len;
			return true;
		}

		// Slab test of a ray (unit direction) against a box: distance to where it enters and that face's normal.
		static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter, out Vector3 normal)
		{
			float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, mn = { min.x, min.y, min.z }, mx = { max.x, max.y, max.z };
			tEnter = float.NegativeInfinity;
			float tExit = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++) {
				if (da[i] == 0f) {
					if (oa[i] < mn[i] || oa[i] > mx[i]) {
						normal = new Vector3(0f, 0f, 0f);
						return false;
					}
					continue;
				}
				float t1 = (mn[i] - oa[i]) / da[i];
				float t2 = (mx[i] - oa[i]) / da[i];
				float s = -1f;
				if (t1 > t2) {
					float x = t1;
					t1 = t2;
					t2 = x;
					s = 1f;
				}
				if (t1 > tEnter) {
					tEnter = t1;
					axis = i;
					sign = s;
				}
				if (t2 < tExit)
					tExit = t2;
			}
			normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
			return tEnter <= tExit && tExit >= 0f;
		}

		static bool Inside(Vector3 p, Vector3 min, Vector3 max)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		static Vector3 LeastDepthFace(Vector3 p, Vector3 min, Vector3 max)
		{
			float[] depth = { p.x - min.x, max.x - p.x, p.y - min.y, max.y - p.y, p.z - min.z, max.z - p.z };
			int best = 0;
			for (int i = 1; i < 6; i++) {
				if (depth[i] < depth[best])
					best = i;
			}
			float s = best % 2 == 0 ? -1f : 1f;
			int axis = best / 2;
			return new Vector3(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f);
		}

		static Vector3 Closest(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}
	}
}
