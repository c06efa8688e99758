// Stand-in for the Unity engine's Quaternion (engine stand-in; not the real engine).
using System;

namespace UnityEngine
{
	// Unity's rotations: left-handed axes (x right, y up, z forward), angles in degrees,
	// Euler angles applied about Z, then X, then Y (q = qY * qX * qZ).
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Each angle in 0..360 (pitch x within -90..90 wrapped, as in Unity).
		public Vector3 eulerAngles {
			get {
				double qx = x, qy = y, qz = z, qw = w;
				// rotation matrix entries of R = Ry * Rx * Rz used by the decomposition
				double m00 = 1 - 2 * (qy * qy + qz * qz);
				double m01 = 2 * (qx * qy - qw * qz);
				double m02 = 2 * (qx * qz + qw * qy);
				double m10 = 2 * (qx * qy + qw * qz);
				double m11 = 1 - 2 * (qx * qx + qz * qz);
				double m12 = 2 * (qy * qz - qw * qx);
				double m22 = 1 - 2 * (qx * qx + qy * qy);
				double cosX = Math.Sqrt(m10 * m10 + m11 * m11);
				double ex, ey, ez;
				if (cosX > 1e-4) {
					ex = Math.Atan2(-m12, cosX);
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				} else if (-m12 > 0) {
					// looking straight down: only y - z is defined; z is taken as 0
					ex = Math.PI / 2;
					ey = Math.Atan2(m01, m00);
					ez = 0;
				} else {
					// looking straight up: only y + z is defined; z is taken as 0
					ex = -Math.PI / 2;
					ey = Math.Atan2(-m01, m00);
					ez = 0;
				}
				return new Vector3(Positive(ex), Positive(ey), Positive(ez));
			}
			set {
				this = Euler(value);
			}
		}

		static float Positive(double radians)
		{
			double a = (radians * 180.0 / Math.PI) % 360.0;
			if (a < 0) {
				a += 360.0;
			}
			if (a > 360.0 - 1e-4 || a == 0) {
				a = 0;	// also turns -0 into 0
			}
			return (float)a;
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * Math.PI / 360.0, hy = y * Math.PI / 360.0, hz = z * Math.PI / 360.0;
			Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) {
				return identity;
			}
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		// The rotation whose forward (z) is along forward and whose up (y) leans to upwards.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f) {
				Debug.Log("Look rotation viewing vector is zero");
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f) {
				// upwards along forward: no roll to keep
				return FromToRotation(Vector3.forward, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromAxes(r, u, f);
		}

		// Quaternion of the rotation matrix whose columns are the rotated x, y and z axes.
		static Quaternion FromAxes(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			float m00 = c0.x, m10 = c0.y, m20 = c0.z;
			float m01 = c1.x, m11 = c1.y, m21 = c1.z;
			float m02 = c2.x, m12 = c2.y, m22 = c2.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		// The shortest rotation turning fromDirection onto toDirection.
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 a = fromDirection.normalized;
			Vector3 b = toDirection.normalized;
			if (a.sqrMagnitude == 0f || b.sqrMagnitude == 0f) {
				return identity;
			}
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f) {
				// opposite: half a turn about any axis square to a
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1e-6f) {
					axis = Vector3.Cross(Vector3.up, a);
				}
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// Angle in degrees of the rotation taking a to b.
		public static float Angle(Quaternion a, Quaternion b)
		{
			float d = Math.Abs(Dot(a, b));
			if (d > 0.999999f) {
				return 0f;
			}
			return (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		// Normalized linear blend along the shorter way; t clamped to 0..1.
		public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(from, to) < 0f) {
				to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
			}
			return Normalized(new Quaternion(
				from.x + (to.x - from.x) * t,
				from.y + (to.y - from.y) * t,
				from.z + (to.z - from.z) * t,
				from.w + (to.w - from.w) * t));
		}

		// Spherical blend along the shorter way at constant angular speed; t clamped to 0..1.
		public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
		{
			t = Mathf.Clamp01(t);
			double d = Dot(from, to);
			if (d < 0) {
				to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
				d = -d;
			}
			if (d > 0.9995) {
				return Lerp(from, to, t);
			}
			double theta = Math.Acos(d);
			double s = Math.Sin(theta);
			float wa = (float)(Math.Sin((1 - t) * theta) / s);
			float wb = (float)(Math.Sin(t * theta) / s);
			return Normalized(new Quaternion(
				from.x * wa + to.x * wb,
				from.y * wa + to.y * wb,
				from.z * wa + to.z * wb,
				from.w * wa + to.w * wb));
		}

		// Turns from toward to by at most maxDegreesDelta degrees.
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle == 0f) {
				return to;
			}
			return Slerp(from, to, Math.Min(1f, maxDegreesDelta / angle));
		}

		static Quaternion Normalized(Quaternion q)
		{
			float m = (float)Math.Sqrt(Dot(q, q));
			if (m < 1e-12f) {
				return identity;
			}
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		// lhs * rhs rotates by rhs first, then by lhs.
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 u = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 t = Vector3.Cross(u, point) * 2f;
			return point + t * rotation.w + Vector3.Cross(u, t);
		}

		public override bool Equals(object other)
		{
			if (!(other is Quaternion)) {
				return false;
			}
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}
	}
}
