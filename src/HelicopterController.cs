/*
 * Flies a helicopter from device tilt. On every frame, Update feeds accelerometer x into
 * rotateHelicopter and calibrated y into pitchHelicopter, while LateUpdate spins the rotors. Each
 * control smooths its input, clamps it, and then turns it into tilt and motion;
 * translateHelicopter does the same for climbing but is called from outside. calibrationFactorY
 * holds the y reading taken as neutral, and pitch also moves the follow camera up or down around
 * its starting height.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour {
    private GameObject[] Tanks;
	private const float RotorSpeed = 55;
	private const float timeFactor = 0.9f;
	public GameObject helicopterMainBody;
	public Transform helicopterMainRotor;
	public Transform helicopterRearRotor;
    public SmoothFollow followingCamera;
	public float minHeight = 6;
	public float maxHeight  = 100;
    private float cameraDefaultBias;

	public const float maxTranslation = 0.8f;
	private const float translateFactorY = 0.8f;
	private const float translateFactorZ = 0.04f;
	private const float translateTiltFactor  = 5.0f;
	private const float maxPitch = 0.5f;
	private const float pitchTiltFactor = 30.0f;
	private float currentTransValue;
	private float transValueY;
	private float transValueZ;
	private const float cameraPitchFactor = 30f;
	private float transRotValueX;
	private float currentPitchValue;
	private float pitchValX;
	private float calibrationFactorY;
	private const float maxRotation = 0.5f;
	private const float tiltFactorX = 10.0f;
	private const float tiltFactorY = 20.0f;
	private const float tiltFactorZ = 50.0f;
	private const float rotateFactorY = 6.0f;
	private float currentRotationValue;
	private float valX;
	private float valY;
	private float valZ;

	void Start() {
		// followingCamera must be assigned before this runs; the current tilt becomes the zero
		// point for pitch.
		calibrationFactorY = Input.acceleration.y;
        cameraDefaultBias = followingCamera.height;
	}

	// Update is called once per frame
	void LateUpdate () {
		//rotor turn
		helicopterMainRotor.Rotate(new Vector3(0,0,RotorSpeed));
		helicopterRearRotor.Rotate(new Vector3(RotorSpeed,0,0));
	}
	
	public void recalibrate(){
		calibrationFactorY = Input.acceleration.y;
	}
	
	/** translate the helicopter up and down **/
	public void translateHelicopter(float val) {
		// With t = 0.995 this is 0.005 of the new input plus 0.995 of the old value, so a constant
		// input of 1 starting from 0 gives 0.005 after one call.
		currentTransValue = Mathf.Lerp (val, currentTransValue, 0.995f);

		//Interpolate the height
		if (Mathf.Abs (currentTransValue) > maxTranslation) {
			// Caps the size while keeping the sign, so 1.2 becomes 0.8 and -1.2 becomes -0.8; a
			// value of exactly 0 never reaches the division.
			currentTransValue = maxTranslation * (currentTransValue) / Mathf.Abs (currentTransValue);
		}

		transValueY = (translateFactorY * currentTransValue);
		transValueZ = (translateFactorZ * Mathf.Abs (currentTransValue));
		// Up and Down motion rotation

		transform.Translate (new Vector3 (0, transValueZ, transValueY));

		transRotValueX = translateTiltFactor * currentTransValue;
		// Sets the x tilt and resets roll to 0 while keeping yaw. pitchHelicopter writes this same
		// rotation, so whichever call runs last decides the x tilt.
		transform.localRotation = Quaternion.Euler (new Vector3 (transRotValueX, transform.localRotation.eulerAngles.y, 0));
	}

	/** Pitch of the helicopter **/
	public void pitchHelicopter(float val) {
		// Takes 0.1 of the new reading plus 0.9 of the old one, and the result is then capped to
		// ±0.5.
		currentPitchValue =  Mathf.Lerp (val, currentPitchValue, timeFactor);
		if (Mathf.Abs (currentPitchValue) > maxPitch) {
			currentPitchValue = maxPitch * (currentPitchValue) / Mathf.Abs (currentPitchValue);
		}
        // At full pitch of 0.5 the camera sits 15 units above its starting height.
        followingCamera.height = cameraPitchFactor * currentPitchValue + cameraDefaultBias;

		pitchValX = pitchTiltFactor * currentPitchValue;
		transform.localRotation= Quaternion.Euler (new Vector3 (pitchValX,transform.localRotation.eulerAngles.y,0));
	}

	/** Helicopter rotation about its own axis **/
	public void rotateHelicopter(float val) {
		currentRotationValue = Mathf.Lerp (val, currentRotationValue, timeFactor);
		
		if (Mathf.Abs (currentRotationValue) > maxRotation) {
			currentRotationValue = maxRotation * (currentRotationValue) / Mathf.Abs (currentRotationValue);
		}

		// For the body tilt, x leans by the size of the turn while y and z follow its sign; at 0.5
		// that is 5, 10 and -25 degrees.
		valX = tiltFactorX * Mathf.Abs (currentRotationValue);
		valY = tiltFactorY * currentRotationValue;
		valZ = -tiltFactorZ * currentRotationValue;
		
		// Give the helicopter a tilt for current rotation
		helicopterMainBody.transform.localRotation = Quaternion.Euler(new Vector3(valX , valY, valZ));

		float ry = rotateFactorY * currentRotationValue;

		// Yaw adds up frame by frame, at most 3 degrees per call when the value is at the cap.
		transform.Rotate(new Vector3(0,ry,0)); 
	}

	void Update () {
		rotateHelicopter (Input.acceleration.x);

		// Applying pitch to the controller
		pitchHelicopter(Input.acceleration.y - calibrationFactorY);
	}
}
