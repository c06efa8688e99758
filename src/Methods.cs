using UnityEngine;

public static class Methods {

	/// <summary>
	/// Yielded from a coroutine, waits one frame.
	/// </summary>
	public static object _sync(MonoBehaviour owner) {
		return null;
	}

	public static void playSound(AudioSource source) {
		source.Play();
	}
}
