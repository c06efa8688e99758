using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Vector3 helpers: each returns a changed copy.
	/// </summary>
	public static class Extensions
	{
		public static Vector3 SetY(this Vector3 v, float y) {
			v.y = y;
			return v;
		}

		public static Vector3 SetZ(this Vector3 v, float z) {
			v.z = z;
			return v;
		}

		public static Vector3 IncrementZ(this Vector3 v, float dz) {
			v.z += dz;
			return v;
		}
	}
}
