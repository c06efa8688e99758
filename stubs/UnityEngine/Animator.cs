// Stand-in for the Unity engine's Animator (engine stand-in; not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		// Replaced, not changed in place, on each set: a copy made by Instantiate shares the dictionary.
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			Dictionary<string, int> d = new Dictionary<string, int>(ints);
			d[name] = value;
			ints = d;
		}

		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}
	}
}
