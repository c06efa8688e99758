using UnityEngine;

/// <summary>
/// Plays the game's shared sounds; sounds is indexed by Constant.Sounds.
/// </summary>
public class SoundManagerScript : MonoBehaviour {

	public AudioSource[] sounds;

	public void playSound(Constant.Sounds sound) {
		sounds[(int)sound].Play();
	}
}
