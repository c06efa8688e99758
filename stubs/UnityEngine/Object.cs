// Stand-in for the Unity engine's Object (engine stand-in; not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Base of everything the engine owns. A destroyed Object compares equal to null and converts to false.
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		// A component shares the name of its GameObject.
		public string name {
			get {
				Component c = this as Component;
				return c != null ? c.gameObject.name : objectName;
			}
			set {
				Component c = this as Component;
				if (c != null)
					c.gameObject.name = value;
				else
					objectName = value;
			}
		}

		public override string ToString()
		{
			if (destroyed)
				return "null";
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y))
				return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static Object Instantiate(Object original)
		{
			return EngineCopy.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineCopy.Instantiate(original, true, position, rotation);
		}

		// Removed at the end of the frame (or t seconds later, scaled time).
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Engine.QueueDestroy(obj, t);
		}

		// Kept when a level loads (the whole root object it belongs to).
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (c != null)
				go = c.gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		// The first component of that type on an active object (disabled behaviours included).
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.ActiveComponents())
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Component c in Engine.ActiveComponents()) {
				T t = c as T;
				if (t != null)
					found.Add(t);
			}
			return found.ToArray();
		}
	}
}
