// Stand-in for the Unity engine's Vector2 (engine stand-in; not the real engine).
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return "(" + Vector3.F1(x) + ", " + Vector3.F1(y) + ")";
		}
	}
}
