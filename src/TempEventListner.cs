/*
 * Turns holds on the buttons named UpBTN and DownBTN into camera movement along z through
 * NewCameraController.
 */
using UnityEngine;

public class TempEventListner : MonoBehaviour {

	/// <summary>
	/// These flags are static, so every listener instance shares them. Each instance's Update sends
	/// the same move, and forward wins when both buttons are held.
	/// </summary>
	private static bool forward = false;
	private static bool backward = false;
	private NewCameraController helicopter;
    // Use this for initialization
    void Start()
    {
        helicopter = GameObject.FindGameObjectWithTag("CameraHolder").GetComponent<NewCameraController>();
	}
	
	void OnPress(bool pressed) {
		if(pressed) {
			if(gameObject.name.Equals ("UpBTN")) {
				forward = true;
			}
			else if(gameObject.name.Equals ("DownBTN")) {
				backward = true;
			}
		}else {
			if(gameObject.name.Equals ("UpBTN")) {
				forward = false;
			}
			else if(gameObject.name.Equals ("DownBTN")) {
				backward = false;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	    if(forward) {
			helicopter.moveCameraOnZ(0.1f);
		}
	    else if(backward) {
			helicopter.moveCameraOnZ(-0.1f);
		}	
		
		else if(!forward && !backward) {
			helicopter.moveCameraOnZ(0f);
		}
	        
	}
}
