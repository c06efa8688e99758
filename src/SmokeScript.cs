/*
 * After timeOut seconds this stops the emitter and turns on autodestruct, so the legacy particle
 * object removes itself once its last particles die.
 */
using UnityEngine;

public class SmokeScript : MonoBehaviour {

	public float timeOut = 0.5f;
	
	void Start () {
		Invoke("KillObject", timeOut);
	}
	
	public void KillObject() {
		ParticleEmitter emmitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		
		if (emmitter != null) {
			emmitter.emit = false;
		}
		
		ParticleAnimator animator = gameObject.GetComponentInChildren<ParticleAnimator>();
		
		if (animator != null) {
			animator.autodestruct = true;
		}
	}
}
