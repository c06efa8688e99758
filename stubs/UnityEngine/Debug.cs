// Stand-in for the Unity engine's Debug (engine stand-in; not the real engine).
using System;

namespace UnityEngine
{
	// Messages go to the console.
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Text(message));
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + Text(message));
		}

		// Lines are drawn only in the editor's scene view: nothing to show here.
		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
