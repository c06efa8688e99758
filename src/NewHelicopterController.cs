/*
 * Keeps the helicopter trailing a target. In each LateUpdate it spins the rotors, eases its yaw
 * toward the yaw of the target's parent and its height toward the target's height plus height,
 * places itself distance behind the target, and rolls the body by half the remaining yaw gap.
 * fireAircraft launches up to three jet prefabs from behind the camera, each aimed at one of the
 * nearest enemy tanks with 40 damage. Start must find a NewCameraController before fireAircraft is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewHelicopterController : MonoBehaviour
{
    private const float RotorSpeed = 55;
    public Transform helicopterMainRotor;
    public Transform helicopterRearRotor;
    public Transform helicopterBody;
    public Transform target;
    public float height;
    private GameObject[] Tanks;
    private NewCameraController CameraObject;
    public float distance = 1f;
    public float heightDamping = 2f;
    public float rotationDamping = 3.0f;

    void LateUpdate()
    {
        //rotor turn
        helicopterMainRotor.Rotate(new Vector3(0, 0, RotorSpeed));
        helicopterRearRotor.Rotate(new Vector3(RotorSpeed, 0, 0));

        // Early out if we don't have a target
        if (!target)
            return;

        // Yaw is read from target.parent, so the target needs a parent.
        float wantedRotationAngle = target.parent.eulerAngles.y;
        float currentRotationAngle = transform.eulerAngles.y;
        // The gap is measured before damping, so the roll shows how far the helicopter still lags
        // in this frame.
        float difference = wantedRotationAngle - currentRotationAngle;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.rotation = currentRotation;

        float wantedHeight = target.position.y + height;
        float currentHeight = transform.position.y;

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Wraps the gap into ±180 so the shorter way round is used: wanted 350 and current 10
        // gives 340, which becomes -20, and the body rolls 10 degrees.
        if (difference > 180) difference -= 360;
        if (difference < -180) difference += 360;

        helicopterBody.localRotation = Quaternion.Euler(new Vector3(helicopterBody.localRotation.eulerAngles.x, 0, -difference / 2));
    
    }

    void Start()
    {
        CameraObject = FindObjectOfType<NewCameraController>();
    }

    public void fireAircraft()
    {
        Tanks = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);
        float airHeight = 3f;
		List<GameObject> list = new List<GameObject>(Tanks);

		// Sorts nearest first, so list[0], list[1] and list[2] are the three closest tanks.
		list.Sort((GameObject p1, GameObject p2) => (Vector3.Distance(p1.transform.position, transform.position).CompareTo(Vector3.Distance(p2.transform.position, transform.position))));

		if (list.Count > 0) {
			// The first jet starts 50 units back along the camera's forward direction and 3 units
			// up, and parenting it to this object's parent keeps it in the same space.
			GameObject go1 = Instantiate (Resources.Load ("Prefabs/Jet"), transform.position +CameraObject.transform.forward * -50f + Vector3.up * airHeight, transform.rotation) as GameObject;
			go1.GetComponent<AirStrikeJet> ().targetShip = list [0];
			go1.GetComponent<AirStrikeJet> ().Damage = 40f;

			go1.transform.parent = gameObject.transform.parent;
		}

        // Second jet
		if (list.Count > 1) {
			GameObject go1 = Instantiate (Resources.Load ("Prefabs/Jet"), 
				transform.position + CameraObject.transform.forward * (-50f +Random.Range(10,20)) + Vector3.up * (airHeight+Random.Range(5,10)) + Vector3.right * Random.Range(10,20), transform.rotation) as GameObject;

			go1.GetComponent<AirStrikeJet> ().targetShip = list [1];
			go1.GetComponent<AirStrikeJet> ().Damage = 40f;
			go1.transform.parent = gameObject.transform.parent;
		}

        // Third jet
		if (list.Count > 2) {
			GameObject go1 = Instantiate (Resources.Load ("Prefabs/Jet"), transform.position + CameraObject.transform.forward * (-50f + Random.Range(-10,-20)) + Vector3.up * (airHeight+Random.Range(5,-5))  + Vector3.right * Random.Range(-10,-20), transform.rotation) as GameObject;
			go1.GetComponent<AirStrikeJet> ().targetShip = list [2];
			go1.GetComponent<AirStrikeJet> ().Damage = 40f;
			go1.transform.parent = gameObject.transform.parent;
		}
    }
}
