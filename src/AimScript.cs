/*
 * Shows a lock-on sprite while a forward ray from this object hits an enemy-tagged collider,
 * placing the sprite at that enemy's screen x. When hits stop, the sprite stays for resetTime
 * seconds before it goes back to the screen centre and hides.
 */
using UnityEngine;

public class AimScript : MonoBehaviour {

	public GameObject AimSprite;
    private float targetRetireTime = 0;
    private bool isTargeted = false;
    private Camera MainCameraObject;
    private float resetTime = 0.2f;
    private Vector3 screenPos;
	void Start () {
        targetRetireTime = 0;
        isTargeted = false;

        MainCameraObject = GameObject.FindGameObjectWithTag("CameraHolder").GetComponentInChildren<Camera>();
	}

	void LateUpdate () {
		// Counts seconds since the last enemy hit; it is reset only by a hit or by the 0.2 s
		// expiry below.
		targetRetireTime += 1 * Time.deltaTime;

		RaycastHit hit;
		Vector3 fwd = gameObject.transform.TransformDirection(Vector3.forward);

		if (Physics.Raycast (gameObject.transform.position, fwd, out hit)
            && !hit.collider.gameObject.CompareTag("CameraHolder")
            && hit.collider.gameObject.CompareTag(Constants.TANK3D_TAG_ENEMY)) {
            screenPos = MainCameraObject.WorldToScreenPoint(hit.collider.gameObject.transform.position);

            targetRetireTime = 0;
            isTargeted = true;
		} else if (targetRetireTime  > resetTime) {
			targetRetireTime = 0;
			isTargeted = false;
		}

		AimSprite.SetActive (isTargeted);
		if (isTargeted) {
            // Height is fixed at 0.56 of the screen in both branches, so only x follows the
            // target.
            AimSprite.transform.localPosition = new Vector3(screenPos.x, Screen.height  * 1.12f/ 2, 0);
		} else {
			AimSprite.transform.localPosition = new Vector3 (Screen.width / 2, Screen.height * 1.12f / 2, 0);
		}

	}
}
