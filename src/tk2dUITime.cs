using UnityEngine;

public static class tk2dUITime
{
	static double lastRealTime = 0;
	static float _deltaTime = 0.016666668f;
	public static float deltaTime { get { return _deltaTime; } }
		
	public static void Init()
	{
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
		
	public static void Update()
	{
		double rt = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f ) { // time scale 0 breaks things - (e.g. hard to go back out of it)
			// When time scale is near zero, use real elapsed time, capped at 1/15 s.
			_deltaTime = Mathf.Min (1 / 15.0f, (float)(rt - lastRealTime));
		} else {
			// Undo scaling: for example, 0.008 s at timeScale 0.5 gives 0.016 s.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = rt;
	}
}
