// Stand-in for the Unity engine's YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate and Coroutine (engine stand-in; not the real engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// What a coroutine may yield to wait on something (null waits one frame).
	public class YieldInstruction
	{
	}

	// Waits that many seconds of scaled time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Waits until the end of the frame, after LateUpdate.
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// Waits until after the next fixed step's physics.
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// A running coroutine: yielding it waits until it ends.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal EngineCoroutines.Wait wait;
		internal long waitFrame;	// frame (or fixed step) it may resume at / after
		internal double waitTime;	// WaitForSeconds: scaled time it resumes at
		internal Coroutine waitOn;	// yielded Coroutine
		internal readonly List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine()
		{
		}
	}
}
