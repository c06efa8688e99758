// Stand-in for the Unity engine's Camera (engine stand-in; not the real engine).
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// Perspective projection onto a Screen.width x Screen.height screen; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			float x = Vector3.Dot(d, t.right);
			float y = Vector3.Dot(d, t.up);
			float z = Vector3.Dot(d, t.forward);
			float f = (float)(Screen.height / 2f / Math.Tan(fieldOfView * Math.PI / 360.0));
			return new Vector3(Screen.width / 2f + x / z * f, Screen.height / 2f + y / z * f, z);
		}
	}
}
