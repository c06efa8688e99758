// The engine stand-in's Instantiate (not Unity API; not the real engine): deep copy of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class EngineCopy
	{
		// Copies the GameObject (of a component: returns the matching component of the copy) with its
		// children and components; references into the copied hierarchy point at the copies. The copy is
		// an active root named "<name>(Clone)" and is awake at once.
		internal static Object Instantiate(Object original, bool setPose, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : original as GameObject;
			if (source == null) {
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, asset, map);
				asset.name = original.name + "(Clone)";
				return asset;
			}

			List<Component> originals = new List<Component>();
			GameObject copy = CopyTree(source, null, map, originals);
			foreach (Component c in originals) {
				CopyFields(c, map[c], map);
				if (c is Behaviour)
					((Behaviour)map[c]).enabledFlag = ((Behaviour)c).enabledFlag;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = setPose ? position : source.transform.position;
			copy.transform.rotation = setPose ? rotation : source.transform.rotation;
			copy.SetActiveRaw(true);
			Engine.Activate(copy);
			return comp != null ? map[comp] : copy;
		}

		// The objects are registered in the same order as the originals' (parent first) and get no
		// lifecycle calls while being built.
		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
		{
			GameObject go = new GameObject(source.name);
			go.SetActiveRaw(source.activeSelf);
			go.tag = source.tag;
			go.layer = source.layer;
			Transform from = source.transform;
			Transform to = go.transform;
			to.SetParentRaw(parent);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[source] = go;
			map[from] = to;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
				originals.Add(c);
			}
			foreach (Transform child in from)
				CopyTree(child.gameObject, to, map, originals);
			return go;
		}

		// Every instance field of the types below the engine's base classes (private and auto-property
		// backing fields too), except delegates (event handlers stay with the original, as Unity does not
		// copy them).
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		// Objects of the copied hierarchy become their copies; arrays and List<T> are copied with their
		// elements remapped; anything else is shared.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array a = (Array)array.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++)
						a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value)
					list.Add(Remap(e, map));
				return list;
			}
			return value;
		}
	}
}
