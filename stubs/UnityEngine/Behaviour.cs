// Stand-in for the Unity engine's Behaviour (engine stand-in; not the real engine).
namespace UnityEngine
{
	// A component that can be turned off: a disabled one gets no Start/Update calls (messages, invokes
	// and coroutines still run).
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool awoken;
		internal bool onEnableCalled;
		internal bool started;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}
	}
}
