// Stand-in for the LeanTween tweening plugin (not the real plugin): a small working version of the
// calls the game makes. Tweens are kept by a hidden manager object ("~LeanTween", made on first use,
// found again while it exists, so a reset or scene load that drops it starts clean) whose Update
// moves them by Time.deltaTime. A tween stops when its target is destroyed; when it ends the target
// is put exactly at the end value and onComplete is called once.
// A path move (Vector3[]) runs through the points in order as straight segments at an even pace.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType {
	linear,
	easeInQuart,
	easeOutSine
}

public class LTDescr {
	internal enum Kind { Move, MovePath, MoveLocal, MoveY, MoveLocalY, Rotate, RotateLocal, RotateY, ScaleX }

	internal GameObject target;
	internal Kind kind;
	internal float time;
	internal float passed;
	internal Vector3 from;
	internal Vector3 to;
	internal Vector3 end;	// exact end value (for rotations the angles as given)
	internal Vector3[] path;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool orientToPath;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setOrientToPath(bool doesOrient)
	{
		orientToPath = doesOrient;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	float Eased(float t)
	{
		switch (ease) {
		case LeanTweenType.easeInQuart: return t * t * t * t;
		case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
		default: return t;
		}
	}

	// Advances by dt; returns true when the tween has ended.
	internal bool Advance(float dt)
	{
		passed += dt;
		bool done = passed >= time;
		float t = done ? 1f : Eased(passed / time);
		Transform tr = target.transform;
		Vector3 v = done ? end : from + (to - from) * t;
		switch (kind) {
		case Kind.Move:
			tr.position = v;
			break;
		case Kind.MoveLocal:
			tr.localPosition = v;
			break;
		case Kind.MoveY: {
			Vector3 p = tr.position;
			tr.position = new Vector3(p.x, v.y, p.z);
			break;
		}
		case Kind.MoveLocalY: {
			Vector3 p = tr.localPosition;
			tr.localPosition = new Vector3(p.x, v.y, p.z);
			break;
		}
		case Kind.Rotate:
			tr.rotation = Quaternion.Euler(v);
			break;
		case Kind.RotateLocal:
			tr.localRotation = Quaternion.Euler(v);
			break;
		case Kind.RotateY: {
			Vector3 e = tr.rotation.eulerAngles;
			tr.rotation = Quaternion.Euler(new Vector3(e.x, v.y, e.z));
			break;
		}
		case Kind.ScaleX: {
			Vector3 s = tr.localScale;
			tr.localScale = new Vector3(v.x, s.y, s.z);
			break;
		}
		case Kind.MovePath:
			MoveAlongPath(tr, t, done);
			break;
		}
		return done;
	}

	void MoveAlongPath(Transform tr, float t, bool done)
	{
		float total = 0;
		for (int i = 1; i < path.Length; i++)
			total += (path[i] - path[i - 1]).magnitude;
		float left = t * total;
		for (int i = 1; i < path.Length; i++) {
			Vector3 seg = path[i] - path[i - 1];
			float len = seg.magnitude;
			if (left <= len || i == path.Length - 1) {
				float k = len > 0 ? Mathf.Min(left / len, 1f) : 1f;
				tr.position = done ? path[path.Length - 1] : path[i - 1] + seg * k;
				if (orientToPath && len > 0)
					tr.rotation = Quaternion.LookRotation(seg);
				return;
			}
			left -= len;
		}
		tr.position = path[path.Length - 1];
	}
}

public class LeanTween : MonoBehaviour {
	const string ManagerName = "~LeanTween";

	List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, LTDescr.Kind.Move, gameObject.transform.position, to, time);
	}

	public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
	{
		LTDescr d = Add(gameObject, LTDescr.Kind.MovePath, to[0], to[to.Length - 1], time);
		d.path = (Vector3[])to.Clone();
		return d;
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, LTDescr.Kind.MoveLocal, gameObject.transform.localPosition, to, time);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		Vector3 p = gameObject.transform.position;
		return Add(gameObject, LTDescr.Kind.MoveY, p, new Vector3(p.x, to, p.z), time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Vector3 p = gameObject.transform.localPosition;
		return Add(gameObject, LTDescr.Kind.MoveLocalY, p, new Vector3(p.x, to, p.z), time);
	}

	// Turns each angle the short way round to the given euler angles.
	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 e = gameObject.transform.rotation.eulerAngles;
		return Add(gameObject, LTDescr.Kind.Rotate, e, Closest(e, to), to, time);
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Vector3 e = gameObject.transform.localRotation.eulerAngles;
		return Add(gameObject, LTDescr.Kind.RotateLocal, e, Closest(e, to), to, time);
	}

	// Turns the world y angle through every degree up to the value given (2080 spins several times).
	public static LTDescr rotateY(GameObject gameObject, float to, float time)
	{
		Vector3 e = gameObject.transform.rotation.eulerAngles;
		return Add(gameObject, LTDescr.Kind.RotateY, e, new Vector3(e.x, to, e.z), time);
	}

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		Vector3 s = gameObject.transform.localScale;
		return Add(gameObject, LTDescr.Kind.ScaleX, s, new Vector3(to, s.y, s.z), time);
	}

	static Vector3 Closest(Vector3 from, Vector3 to)
	{
		return from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
	}

	static LTDescr Add(GameObject target, LTDescr.Kind kind, Vector3 from, Vector3 to, float time)
	{
		return Add(target, kind, from, to, to, time);
	}

	static LTDescr Add(GameObject target, LTDescr.Kind kind, Vector3 from, Vector3 to, Vector3 end, float time)
	{
		LTDescr d = new LTDescr();
		d.target = target;
		d.kind = kind;
		d.from = from;
		d.to = to;
		d.end = end;
		d.time = time;
		Manager().tweens.Add(d);
		return d;
	}

	static LeanTween Manager()
	{
		LeanTween m = FindObjectOfType<LeanTween>();
		if (m == null)
			m = new GameObject(ManagerName).AddComponent<LeanTween>();
		return m;
	}

	void Update()
	{
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.target == null) {
				tweens.Remove(d);
				continue;
			}
			if (d.Advance(Time.deltaTime)) {
				tweens.Remove(d);
				if (d.onComplete != null)
					d.onComplete();
			}
		}
	}
}
