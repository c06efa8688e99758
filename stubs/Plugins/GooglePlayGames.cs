// Stand-in for the Google Play Games plugin (not the real plugin): activation is only logged with
// Debug.Log and kept in PlayGamesPlatform.Calls; nothing signs in here.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static List<string> Calls = new List<string>();

		static bool debugLog;

		public static bool DebugLogEnabled {
			get { return debugLog; }
			set {
				debugLog = value;
				Record("DebugLogEnabled=" + value);
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Record("Activate()");
			return new PlayGamesPlatform();
		}

		static void Record(string call)
		{
			Calls.Add(call);
			Debug.Log("PlayGamesPlatform: " + call + " (stand-in)");
		}
	}
}
