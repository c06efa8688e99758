using UnityEngine;

/// <summary>
/// Analytics logger. A flow is a string of steps joined by ':'; each step appended is logged as a
/// design event.
/// </summary>
public static class GAEventLogger
{
	public static string MainGameFlow = "";
	public static string TutorialFlow = "";
	public static string OneTimeOfferFlow = "";

	/// <summary>
	/// Appends step to flow and logs the flow. An empty flow starts from start when it is given.
	/// </summary>
	public static void AppendAndLogEvent(ref string flow, string step, string start = null) {
		if(string.IsNullOrEmpty(flow)) {
			flow = (start == null) ? step : start + ":" + step;
		} else {
			flow = flow + ":" + step;
		}
		LogDesignEvent(flow);
	}

	public static void LogDesignEvent(string eventName) {
		Debug.Log("Design event: " + eventName);
	}
}
