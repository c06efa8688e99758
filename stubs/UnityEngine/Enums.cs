// Stand-in for the Unity engine's Space, ForceMode, RigidbodyConstraints, SendMessageOptions and RuntimePlatform enums (engine stand-in; not the real engine).
using System;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	// Only the platform this build targets.
	public enum RuntimePlatform
	{
		Android = 11
	}
}
