// The engine stand-in's coroutine runner (not Unity API; not the real engine), driven by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class EngineCoroutines
	{
		internal enum Wait { None, Frame, Seconds, Fixed, EndOfFrame, Routine }

		// In order of starting.
		static readonly List<Coroutine> running = new List<Coroutine>();

		// Runs the routine at once up to its first yield.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!CanStart(owner))
				return null;
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.methodName = methodName;
			co.stack.Push(routine);
			running.Add(co);
			Advance(co);
			return co;
		}

		internal static Coroutine Start(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			MethodInfo m = Engine.FindMethod(owner.GetType(), methodName, value, hasValue);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!CanStart(owner))
				return null;
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			return Start(owner, (IEnumerator)m.Invoke(owner, args), methodName);
		}

		// As in Unity, an inactive object cannot start coroutines.
		static bool CanStart(MonoBehaviour owner)
		{
			if (owner.gameObject.activeInHierarchy)
				return true;
			Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
			return false;
		}

		// Stops the owner's coroutines started by that name (all of them when null).
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			List<Coroutine> stopped = running.FindAll(c => ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName));
			foreach (Coroutine co in stopped) {
				co.done = true;
				running.Remove(co);
			}
			foreach (Coroutine co in stopped)
				WakeWaiters(co);
		}

		internal static void Clear()
		{
			running.Clear();
		}

		// Step (5): those waiting on null or on a due WaitForSeconds.
		internal static void ResumeFrame()
		{
			foreach (Coroutine co in running.ToArray()) {
				if (co.done || Engine.Frame < co.waitFrame)
					continue;
				if (co.wait == Wait.Frame || (co.wait == Wait.Seconds && Time.timeD + Engine.Eps >= co.waitTime))
					Resume(co);
			}
		}

		// After each fixed step's physics.
		internal static void ResumeFixed()
		{
			foreach (Coroutine co in running.ToArray())
				if (!co.done && co.wait == Wait.Fixed && Engine.fixedSteps >= co.waitFrame)
					Resume(co);
		}

		// Step (7).
		internal static void ResumeEndOfFrame()
		{
			foreach (Coroutine co in running.ToArray())
				if (!co.done && co.wait == Wait.EndOfFrame && Engine.Frame >= co.waitFrame)
					Resume(co);
		}

		static void Resume(Coroutine co)
		{
			co.wait = Wait.None;
			co.waitOn = null;
			Advance(co);
		}

		// Moves the innermost routine on until it yields something to wait for; a nested IEnumerator
		// runs as a child, the parent going on when it ends. An exception is printed and ends the coroutine.
		static void Advance(Coroutine co)
		{
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Engine.LogException(e);
					Finish(co);
					return;
				}
				if (co.done)
					return;
				if (!moved) {
					co.stack.Pop();
					if (co.stack.Count == 0) {
						Finish(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					co.stack.Push((IEnumerator)y);
					continue;
				}
				if (y is Coroutine) {
					Coroutine other = (Coroutine)y;
					if (other.done)
						continue;
					co.wait = Wait.Routine;
					co.waitOn = other;
					other.waiters.Add(co);
					return;
				}
				if (y is WaitForSeconds) {
					co.wait = Wait.Seconds;
					co.waitTime = Time.timeD + ((WaitForSeconds)y).seconds;
					co.waitFrame = Engine.Frame + 1;
				} else if (y is WaitForFixedUpdate) {
					co.wait = Wait.Fixed;
					co.waitFrame = Engine.fixedSteps + 1;
				} else if (y is WaitForEndOfFrame) {
					co.wait = Wait.EndOfFrame;
					co.waitFrame = Engine.phase != 0 && Engine.phase < 7 ? Engine.Frame : Engine.Frame + 1;
				} else {
					// null and anything else: the next frame
					co.wait = Wait.Frame;
					co.waitFrame = Engine.Frame + 1;
				}
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			running.Remove(co);
			WakeWaiters(co);
		}

		// Those that yielded this coroutine go on.
		static void WakeWaiters(Coroutine co)
		{
			Coroutine[] waiters = co.waiters.ToArray();
			co.waiters.Clear();
			foreach (Coroutine w in waiters)
				if (!w.done && w.wait == Wait.Routine && ReferenceEquals(w.waitOn, co))
					Resume(w);
		}
	}
}
