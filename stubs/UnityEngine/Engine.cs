// The engine stand-in's own driver (its host API, not Unity API; not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Steps frames, calls the lifecycle methods by name, runs invokes, destroys and level loads.
	public static class Engine
	{
		// Slack for comparing sums of float steps with wait times.
		internal const double Eps = 1e-5;

		class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
		}

		class PendingDestroy
		{
			internal Object target;
			internal double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static int frame;
		internal static int phase;	// step (1..9) of the frame being run, 0 between frames
		internal static long fixedSteps;
		static double fixedAccumulator;
		static int pendingLoad = -1;
		static string loadedScene = "";

		public static int Frame {
			get { return frame; }
		}

		public static string LoadedScene {
			get { return loadedScene; }
		}

		// One frame: Start, fixed steps (FixedUpdate, physics), Update, invokes, coroutines, LateUpdate,
		// end of frame, destroys, level load.
		public static void Step(float dt = 0.02f)
		{
			frame++;
			Time.frameCount = frame;
			Time.unscaledDeltaTime = dt;
			Time.realtimeD += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.timeD += Time.deltaTime;

			phase = 1;
			RunStarts();

			phase = 2;
			float frameDelta = Time.deltaTime;
			float fixedDelta = Time.fixedDeltaTime;
			fixedAccumulator += frameDelta;
			while (frameDelta > 0f && fixedAccumulator + Eps >= fixedDelta) {
				fixedAccumulator -= fixedDelta;
				Time.deltaTime = fixedDelta;
				CallAll("FixedUpdate");
				Physics.Simulate(fixedDelta);
				fixedSteps++;
				EngineCoroutines.ResumeFixed();
			}
			Time.deltaTime = frameDelta;

			phase = 3;
			CallAll("Update");
			phase = 4;
			RunInvokes();
			phase = 5;
			EngineCoroutines.ResumeFrame();
			phase = 6;
			CallAll("LateUpdate");
			phase = 7;
			EngineCoroutines.ResumeEndOfFrame();
			phase = 8;
			RunDestroys();
			phase = 9;
			if (pendingLoad >= 0) {
				int index = pendingLoad;
				pendingLoad = -1;
				Load(index);
			}
			phase = 0;
		}

		// Steps until that much unscaled time has passed.
		public static void Run(float seconds, float dt = 0.02f)
		{
			double passed = 0;
			while (passed + Eps < seconds) {
				Step(dt);
				passed += dt;
			}
		}

		// Drops every object (they compare == null afterwards) and all engine state.
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			EngineCoroutines.Clear();
			frame = 0;
			phase = 0;
			fixedSteps = 0;
			fixedAccumulator = 0;
			pendingLoad = -1;
			loadedScene = "";
			Time.ResetState();
			Screen.ResetState();
			Input.ResetState();
			Resources.ResetState();
			RenderSettings.ResetState();
			PlayerPrefs.DeleteAll();
			AndroidJavaObject.Calls.Clear();
		}

		public static void Pause(bool paused)
		{
			foreach (Component c in ActiveComponents())
				if (c is MonoBehaviour && !c.destroyed)
					Call(c, "OnApplicationPause", paused, true);
		}

		public static void Quit()
		{
			foreach (Component c in ActiveComponents())
				if (c is MonoBehaviour && !c.destroyed)
					Call(c, "OnApplicationQuit", null, false);
		}

		// Scene index = order of registration.
		public static void RegisterScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < scenes.Count; i++)
				if (scenes[i].Key == name)
					return i;
			return -1;
		}

		internal static void RequestLoad(int index, string label)
		{
			if (index < 0 || index >= scenes.Count) {
				Debug.LogError("Level '" + label + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (phase != 0)
				pendingLoad = index;
			else
				Load(index);
		}

		// Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.
		static void Load(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			loadedScene = scenes[index].Key;
			scenes[index].Value();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		// Active objects, in creation order (a snapshot).
		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					list.Add(go);
			return list;
		}

		internal static List<Component> ActiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components)
					if (!c.destroyed)
						list.Add(c);
			return list;
		}

		// Enabled, started behaviours of active objects (a snapshot).
		static List<Behaviour> Running(bool started)
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (Component c in ActiveComponents()) {
				Behaviour b = c as Behaviour;
				if (b != null && b.enabledFlag && b.started == started)
					list.Add(b);
			}
			return list;
		}

		static bool IsRunning(Behaviour b)
		{
			return !b.destroyed && b.enabledFlag && b.owner.activeInHierarchy;
		}

		// Start before the first Update; an IEnumerator Start runs as a coroutine. Objects made in a
		// Start are started in the same pass.
		static void RunStarts()
		{
			List<Behaviour> list;
			while ((list = Running(false)).Count > 0) {
				foreach (Behaviour b in list) {
					if (b.started || !IsRunning(b))
						continue;
					b.started = true;
					IEnumerator routine = Call(b, "Start", null, false) as IEnumerator;
					if (routine != null && b is MonoBehaviour)
						EngineCoroutines.Start((MonoBehaviour)b, routine, null);
				}
			}
		}

		static void CallAll(string method)
		{
			foreach (Behaviour b in Running(true))
				if (IsRunning(b))
					Call(b, method, null, false);
		}

		// Awake once, then OnEnable when enabled and active.
		internal static void Awaken(Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (!b.onEnableCalled && IsRunning(b)) {
				b.onEnableCalled = true;
				Call(b, "OnEnable", null, false);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.enabledFlag) {
				if (b.awoken && !b.onEnableCalled && IsRunning(b)) {
					b.onEnableCalled = true;
					Call(b, "OnEnable", null, false);
				}
			} else if (b.onEnableCalled) {
				b.onEnableCalled = false;
				Call(b, "OnDisable", null, false);
			}
		}

		// go's activeInHierarchy was `was`: wakes up or puts to sleep the objects below when it changed.
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now == was)
				return;
			if (now)
				Activate(go);
			else
				Deactivate(go, true);
		}

		internal static void Activate(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b != null && !b.destroyed && go.activeInHierarchy)
					Awaken(b);
			}
			foreach (Transform child in go.transform)
				Activate(child.gameObject);
		}

		// OnDisable on the enabled behaviours and their coroutines stopped, below go (children already
		// inactive on their own are left alone).
		static void Deactivate(GameObject go, bool top)
		{
			if (!top && !go.activeSelf)
				return;
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null)
					continue;
				if (b.onEnableCalled) {
					b.onEnableCalled = false;
					Call(b, "OnDisable", null, false);
				}
				if (b is MonoBehaviour)
					EngineCoroutines.Stop((MonoBehaviour)b, null);
			}
			foreach (Transform child in go.transform)
				Deactivate(child.gameObject, false);
		}

		internal static void QueueDestroy(Object target, float t)
		{
			PendingDestroy d = new PendingDestroy();
			d.target = target;
			d.due = Time.timeD + t;
			destroys.Add(d);
		}

		static void RunDestroys()
		{
			while (true) {
				List<PendingDestroy> due = destroys.FindAll(d => d.due <= Time.timeD + Eps);
				if (due.Count == 0)
					return;
				foreach (PendingDestroy d in due) {
					destroys.Remove(d);
					DestroyNow(d.target);
				}
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed)
				return;
			GameObject go = target as GameObject;
			Component comp = target as Component;
			if (go != null) {
				if (go.activeInHierarchy)
					Deactivate(go, true);
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).awoken)
							Call(c, "OnDestroy", null, false);
				go.transform.SetParentRaw(null);
				foreach (GameObject g in tree) {
					g.destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components)
						Drop(c);
				}
			} else if (comp != null) {
				if (comp is Transform)
					return;
				Behaviour b = comp as Behaviour;
				if (b != null) {
					if (b.onEnableCalled) {
						b.onEnableCalled = false;
						Call(b, "OnDisable", null, false);
					}
					if (b.awoken)
						Call(b, "OnDestroy", null, false);
				}
				comp.owner.components.Remove(comp);
				Drop(comp);
			} else {
				target.destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform)
				Collect(child.gameObject, tree);
		}

		static void Drop(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				EngineCoroutines.Stop(mb, null);
				CancelInvokes(mb, null);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.method = method;
			inv.due = Time.timeD + time;
			invokes.Add(inv);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		// Due invokes in order of their time (then of the calls); those added meanwhile wait for the next frame.
		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => i.due <= Time.timeD + Eps);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation inv in due) {
				if (!invokes.Remove(inv) || inv.owner.destroyed)
					continue;
				if (FindMethod(inv.owner.GetType(), inv.method, null, false) == null)
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else
					Call(inv.owner, inv.method, null, false);
			}
		}

		// Every component of an active object that has the method gets the call; one returning an
		// IEnumerator on a MonoBehaviour runs as a coroutine.
		internal static void SendMessage(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy) {
				foreach (Component c in go.components.ToArray()) {
					if (c.destroyed || FindMethod(c.GetType(), method, value, hasValue) == null)
						continue;
					received = true;
					IEnumerator routine = Call(c, method, value, hasValue) as IEnumerator;
					if (routine != null && c is MonoBehaviour)
						EngineCoroutines.Start((MonoBehaviour)c, routine, null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Calls the method by name; an exception is printed (as Unity does) and null returned.
		internal static object Call(Component target, string method, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(target.GetType(), method, value, hasValue);
			if (m == null)
				return null;
			object[] args = new object[m.GetParameters().Length];
			if (args.Length == 1) {
				Type p = m.GetParameters()[0].ParameterType;
				args[0] = hasValue ? value : (p.IsValueType ? Activator.CreateInstance(p) : null);
			}
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// The method of that name declared on the most derived type that has one (private too): with a
		// value, an overload taking it, else one without parameters; without a value, one without
		// parameters, else one taking a single parameter.
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			MethodInfo[] found = Methods(type, name);
			MethodInfo none = null;
			MethodInfo one = null;
			foreach (MethodInfo m in found) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0 && none == null)
					none = m;
				else if (ps.Length == 1 && one == null) {
					Type p = ps[0].ParameterType;
					bool fits = value == null ? (!p.IsValueType || Nullable.GetUnderlyingType(p) != null) : p.IsInstanceOfType(value);
					if (!hasValue || fits)
						one = m;
				}
			}
			if (hasValue)
				return one ?? none;
			return none ?? one;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found))
				return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				List<MethodInfo> here = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition)
						here.Add(m);
				if (here.Count > 0) {
					found = here.ToArray();
					break;
				}
			}
			methods[key] = found;
			return found;
		}
	}
}
