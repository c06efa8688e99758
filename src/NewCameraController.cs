using UnityEngine;

/// <summary>
/// The player's camera rig on the "CameraHolder": turns with the device tilt, moves along its
/// forward on the Up/Down buttons and fires the cannons and rockets it holds.
/// </summary>
public class NewCameraController : MonoBehaviour {

	public BulletController[] bulletControllers;
	public RocketController[] rockets;
	/// <summary>
	/// Weapon mount points; [2] is where bombs are launched from.
	/// </summary>
	public Transform[] AmosArray;
	public float turnSpeed = 30f;

	private float calibrationX;

	void Start () {
		recalibrate();
	}

	void Update () {
		// Yaw rate follows the sideways tilt measured from the calibrated rest position.
		transform.Rotate(new Vector3(0, (Input.acceleration.x - calibrationX) * turnSpeed * Time.deltaTime, 0));
	}

	/// <summary>
	/// The current tilt becomes the rest position.
	/// </summary>
	public void recalibrate() {
		calibrationX = Input.acceleration.x;
	}

	public void fireBullet() {
		foreach (BulletController bullet in bulletControllers) {
			bullet.fire();
		}
	}

	public void fireRocket() {
		foreach (RocketController rocket in rockets) {
			rocket.fire();
		}
	}

	/// <summary>
	/// Moves the holder along its own forward by delta; called every frame by the Up/Down buttons.
	/// </summary>
	public void moveCameraOnZ(float delta) {
		transform.Translate(new Vector3(0, 0, delta));
	}
}
