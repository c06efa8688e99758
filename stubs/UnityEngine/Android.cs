// Stand-in for the Unity engine's AndroidJNI, AndroidJavaObject and AndroidJavaClass (engine stand-in; not the real engine).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	// There is no Java VM: each call is logged and kept in AndroidJavaObject.Calls.
	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			AndroidJavaObject.Record("AndroidJNI", "AttachCurrentThread", new object[0]);
			return 0;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		// Host API (not Unity's): every call made, as "Class.Method(arg1, arg2)".
		public static List<string> Calls = new List<string>();

		readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Record(className, methodName, args);
		}

		// Only object fields exist here (the activity): each read gives a new object standing for it.
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Record(className, "GetStatic", new object[] { fieldName });
			if (typeof(FieldType) == typeof(AndroidJavaObject)) {
				return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
			}
			return default(FieldType);
		}

		public void Dispose()
		{
		}

		internal static void Record(string className, string methodName, object[] args)
		{
			string[] parts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < parts.Length; i++) {
				parts[i] = args[i] == null ? "null" : Convert.ToString(args[i], CultureInfo.InvariantCulture);
			}
			string call = className + "." + methodName + "(" + string.Join(", ", parts) + ")";
			Calls.Add(call);
			Debug.Log(call);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
