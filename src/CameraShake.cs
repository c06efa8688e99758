/*
 * Shakes its object's position through iTween, equally on all axes, for shakeTime seconds.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float shakeTime = 0.5f;

	public void Shake(float amount) {
		iTween.ShakePosition(gameObject, new Vector3(amount, amount, amount), shakeTime);
	}
}
