// Stand-in for the Unity engine's MonoBehaviour (engine stand-in; not the real engine).
using System.Collections;

namespace UnityEngine
{
	// Base of the game's scripts: invokes and coroutines (run by the Engine driver).
	public class MonoBehaviour : Behaviour
	{
		// Calls the method (by name, private too) after time seconds of scaled time.
		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvokes(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineCoroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return EngineCoroutines.Start(this, methodName, null, false);
		}

		// Stops only the coroutines started by that name.
		public void StopCoroutine(string methodName)
		{
			EngineCoroutines.Stop(this, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineCoroutines.Stop(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
