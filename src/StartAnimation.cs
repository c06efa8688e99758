/*
 * Hands over from an intro animation to the gameplay camera. A heli-focus call separately enables
 * the Cinematics and movement scripts.
 */
using UnityEngine;
using System.Collections;

public class StartAnimation : MonoBehaviour {

	public Cinematics cin;
	public MoveTowardsTarget movement;
	public Camera cam;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Private with no call in the code, so it is reached by name, as Unity animation events allow;
	/// the same holds for OnHeliFocus.
	/// </summary>
	private void AnimationEndEvent()
	{
		StartCoroutine("LerpToPosition");
	}

	private IEnumerator LerpToPosition()
	{
		GetComponent<CameraFade>().StartFade();
		// Gives the fade 1.5 seconds before the camera jumps to this object's pose and this object
		// is switched off.
		yield return new WaitForSeconds(1.5f);
		cam.transform.position = transform.position;
		cam.transform.rotation = this.transform.rotation;
		cam.gameObject.SetActive(true);
		cam.GetComponent<CameraFade>().EndFade();
		gameObject.SetActive(false);
	}


	private void OnHeliFocus()
	{
		this.cin.enabled = true;
		this.cin.SetStart();
		this.movement.enabled = true;

	}


}
