using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Small scene builders for the tests, on the engine stand-in's driver.
/// </summary>
static class Kit {

	/// <summary>
	/// Drops every object, PlayerPrefs and time, and the game's statics kept outside the engine.
	/// </summary>
	public static void Reset() {
		Engine.Reset();
		Scorecard.GetInstance().ClearScorecard();
		Constants.currentCash = 0;
		Constants.currentCoin = 0;
		Constant.IS_TUTORIAL_ACTIVE = false;
		Constant.IsSeaLevel = false;
		GAEventLogger.MainGameFlow = "";
		GAEventLogger.TutorialFlow = "";
		GAEventLogger.OneTimeOfferFlow = "";
		InAppHandler.Calls.Clear();
		MoPubAndroid.Calls.Clear();
		MoPubAndroidManager.INTERSTITIAL_AD_STATE = MoPubAndroidManager.INTERSTITIAL_STATES.NONE;
	}

	/// <summary>
	/// An inactive object, so its components can be filled before SetActive(true) wakes them.
	/// </summary>
	public static GameObject Make(string name, string tag = null, GameObject parent = null) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if(tag != null) {
			go.tag = tag;
		}
		if(parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// Gives every empty public object field of c a blank object under c (arrays get n blanks), as
	/// a scene would hold art or UI objects there.
	/// </summary>
	public static T Fill<T>(T c, int n = 4) where T : Component {
		foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if(f.GetValue(c) != null && !(f.GetValue(c) is Array a && a.Length == 0)) {
				continue;
			}
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if(t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) {
				continue;
			}
			if(f.FieldType.IsArray) {
				Array items = Array.CreateInstance(t, n);
				for(int i = 0; i < n; i++) {
					items.SetValue(Blank(f.Name + i, t, c.gameObject), i);
				}
				f.SetValue(c, items);
			} else {
				f.SetValue(c, Blank(f.Name, t, c.gameObject));
			}
		}
		return c;
	}

	/// <summary>
	/// Runs frames; the engine logs an exception thrown in Update or a coroutine as an ERROR line,
	/// as Unity does, and this returns what was printed meanwhile.
	/// </summary>
	public static string Output(Action frames) {
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter printed = new System.IO.StringWriter();
		Console.SetOut(printed);
		try {
			frames();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	static object Blank(string name, Type t, GameObject parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		if(t == typeof(GameObject)) {
			return go;
		}
		return t == typeof(Transform) ? go.transform : go.AddComponent(t);
	}
}
