/*
 * Routes UI button events by object name to the NewCameraController on the CameraHolder. While
 * Bullet is held, it fires a bullet at most every 0.1 s.
 */
using UnityEngine;

public class evenList : MonoBehaviour {

	bool fireBullets = false;
	float currentTime = 0;
	float latencyTime = 0.1f;
	void OnClick(){
		if (name.Equals ("CalibrateBTN")) {
            GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>().recalibrate();
		}
		else if (name.Equals ("Missile")) {
            GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>().fireRocket();
		} else if(name.Equals ("ResetBTN")) {
			Application.LoadLevel(0);
		}
	}

	void OnPress(bool pressed) {
		if(name.Equals("Bullet")) {
			if(pressed) {
				fireBullets = true;
			} else {
				fireBullets = false;
			}
		}
	}

	void LateUpdate(){
		// The timer keeps counting while the button is up, so the first shot of a press fires at
		// once if 0.1 s has already passed.
		currentTime += 1  * Time.deltaTime;
		if (fireBullets && currentTime>latencyTime) {
			currentTime = 0;
            GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>().fireBullet();
		}
	}
}
