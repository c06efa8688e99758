using UnityEngine;

/// <summary>
/// Fades this camera's view to black (StartFade) and back in from black (EndFade) over fadeTime.
/// fade is 0 for a clear view and 1 for black.
/// </summary>
public class CameraFade : MonoBehaviour {

	public float fadeTime = 1.5f;
	public float fade = 0f;
	private float fadeTarget = 0f;

	public void StartFade() {
		Debug.Log("CameraFade: fading out " + name);
		fadeTarget = 1f;
	}

	public void EndFade() {
		Debug.Log("CameraFade: fading in " + name);
		fade = 1f;
		fadeTarget = 0f;
	}

	void Update () {
		float step = Time.deltaTime / fadeTime;
		if (fade < fadeTarget) {
			fade = Mathf.Min(fade + step, fadeTarget);
		} else if (fade > fadeTarget) {
			fade = fade - step < fadeTarget ? fadeTarget : fade - step;
		}
	}
}
