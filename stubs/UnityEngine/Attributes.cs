// Stand-in for the Unity engine's SerializeField and AddComponentMenu attributes (engine stand-in; not the real engine).
using System;

namespace UnityEngine
{
	// Marks a private field the editor's Inspector fills; no effect here.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// The editor's component menu path; no effect here.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
