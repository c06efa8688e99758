// Stand-in for the Unity engine's Renderer (engine stand-in; not the real engine).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		Material[] mats;

		public Material material {
			get { return materials[0]; }
		}

		// The renderer's own materials, made on first use. A copy made by Instantiate still points at the
		// original's materials, so it takes copies of them for itself on first use.
		public Material[] materials {
			get {
				if (mats == null) {
					mats = new Material[] { new Material() };
				} else if (!ReferenceEquals(mats[0].owner, this)) {
					Material[] own = new Material[mats.Length];
					for (int i = 0; i < mats.Length; i++)
						own[i] = new Material(mats[i]);
					mats = own;
				}
				foreach (Material m in mats)
					m.owner = this;
				return mats;
			}
		}
	}
}
