// Stand-in for the Unity engine's GameObject (engine stand-in; not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A named, tagged object in the scene holding a Transform and other components. New ones are active.
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;
		bool activeFlag = true;
		string tagValue = "Untagged";
		internal bool keepOnLoad;

		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			Attach(trans);
			Engine.Register(this);
		}

		public Transform transform {
			get { return trans; }
		}

		// The object itself (as on components).
		public GameObject gameObject {
			get { return this; }
		}

		public string tag {
			get { return tagValue; }
			set { tagValue = value; }
		}

		public bool activeSelf {
			get { return activeFlag; }
		}

		public bool activeInHierarchy {
			get {
				Transform p = trans.parent;
				return activeFlag && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		// Deactivating stops the coroutines of the behaviours below and calls OnDisable; activating
		// calls Awake (the first time) and OnEnable.
		public void SetActive(bool value)
		{
			if (activeFlag == value)
				return;
			bool was = activeInHierarchy;
			activeFlag = value;
			Engine.ActiveChanged(this, was);
		}

		// Sets the flag without lifecycle calls (for copies being built).
		internal void SetActiveRaw(bool value)
		{
			activeFlag = value;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		// Unity 4 shortcuts.
		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Light light {
			get { return GetComponent<Light>(); }
		}

		public bool CompareTag(string tag)
		{
			return tagValue == tag;
		}

		// On an active object the new component is awake (Awake, OnEnable) at once.
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy)
				Engine.Awaken(b);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, false, false);
			return found.ToArray();
		}

		// This object first, then its children depth first; inactive objects are skipped.
		public T GetComponentInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, true, false);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, true, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool children, bool includeInactive) where T : Component
		{
			if (children && !includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components) {
				T t = c as T;
				if (t != null && !c.destroyed)
					found.Add(t);
			}
			if (children)
				for (int i = 0; i < trans.childCount; i++)
					trans.GetChild(i).gameObject.Collect(found, true, includeInactive);
		}

		// Calls the method by name (private too) on every component of this object.
		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, true, options);
		}

		// Active objects only, in creation order.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.tagValue == tag)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.tagValue == tag)
					found.Add(go);
			return found.ToArray();
		}
	}
}
