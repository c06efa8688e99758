// Stand-in for the Unity engine's Resources (engine stand-in; not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
	// Assets come from a registry the host fills with Register.
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// null for a path nobody registered.
		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		// Host API (not Unity's): makes asset loadable at path.
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
		}

		internal static void ResetState()
		{
			assets.Clear();
		}
	}
}
