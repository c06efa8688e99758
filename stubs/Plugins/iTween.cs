// Stand-in for the iTween tweening plugin (not the real plugin): a small working version of the
// calls the game makes. As in the plugin, each tween is an iTween component added to the target
// that runs in its Update (Time.deltaTime, linear) and removes itself when done. A new tween of the
// same kind on an object stops the running one (a shake or punch is first put back to its start).
// Hash keys read: MoveTo "position", "islocal", "time"; ValueTo "from", "to", "time", "onupdate"
// (a method name sent to the target with the float value each frame).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	enum Kind { MoveTo, ValueTo, ShakePosition, ShakeRotation, PunchScale }

	Kind kind;
	float time;
	float passed;
	bool isLocal;
	Vector3 from;
	Vector3 to;
	Quaternion startRotation;
	Vector3 amount;
	string onUpdate;
	bool finished;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		iTween t = Begin(target, Kind.MoveTo, args);
		t.isLocal = local;
		t.from = local ? target.transform.localPosition : target.transform.position;
		t.to = (Vector3)args["position"];
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, Kind.ValueTo, args);
		t.from = new Vector3(Convert.ToSingle(args["from"]), 0, 0);
		t.to = new Vector3(Convert.ToSingle(args["to"]), 0, 0);
		t.onUpdate = (string)args["onupdate"];
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween t = Begin(target, Kind.ShakePosition, Hash("time", time));
		t.from = target.transform.localPosition;
		t.amount = amount;
	}

	public static void ShakeRotation(GameObject target, Vector3 amount, float time)
	{
		iTween t = Begin(target, Kind.ShakeRotation, Hash("time", time));
		t.startRotation = target.transform.localRotation;
		t.from = t.startRotation.eulerAngles;
		t.amount = amount;
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		iTween t = Begin(target, Kind.PunchScale, Hash("time", time));
		t.from = target.transform.localScale;
		t.amount = amount;
	}

	static iTween Begin(GameObject target, Kind kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.kind != kind || old.finished)
				continue;
			if (kind != Kind.MoveTo && kind != Kind.ValueTo)
				old.Apply(1f);
			old.Stop();
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		return t;
	}

	void Stop()
	{
		finished = true;
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		if (finished)
			return;
		passed += Time.deltaTime;
		bool done = passed >= time;
		Apply(done ? 1f : passed / time);
		if (done)
			Stop();
	}

	void Apply(float t)
	{
		Transform tr = transform;
		float fade = 1f - t;
		switch (kind) {
		case Kind.MoveTo: {
			Vector3 p = t >= 1f ? to : from + (to - from) * t;
			if (isLocal)
				tr.localPosition = p;
			else
				tr.position = p;
			break;
		}
		case Kind.ValueTo:
			SendMessage(onUpdate, t >= 1f ? to.x : from.x + (to.x - from.x) * t);
			break;
		case Kind.ShakePosition:
			tr.localPosition = t >= 1f ? from : from + RandomWithin(amount) * fade;
			break;
		case Kind.ShakeRotation:
			tr.localRotation = t >= 1f ? startRotation : Quaternion.Euler(from + RandomWithin(amount) * fade);
			break;
		case Kind.PunchScale: {
			// out past the amount and back, swinging less each time, ending at the start scale
			float swing = (float)Math.Sin(t * Math.PI * 4) * fade;
			tr.localScale = t >= 1f ? from : from + amount * swing;
			break;
		}
		}
	}

	static Vector3 RandomWithin(Vector3 a)
	{
		return new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z));
	}
}
