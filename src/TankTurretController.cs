/*
 * Aims a turret at the object tagged as player each frame, and calls the inherited fire every ROF
 * seconds from Start onward.
 */
using UnityEngine;
using System.Collections;


public class TankTurretController: TurretController {
	
	public GameObject[] Barrels;
	public GameObject Barrelrotator;
	
	/// <summary>
	/// Seconds between shots, read again before each wait.
	/// </summary>
	public float ROF = 5f;
	
	GameObject target;  
	
	// Use this for initialization
	void Start () {
		StartCoroutine(RepeatFire());
	}
	
	// Update is called once per frame
	void Update () {
		if (target == null) { target = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER); }
		// With no player found nothing is aimed, but firing continues regardless.
		if (target == null) { return; }
		
		Constants.DrawDebugLine(Barrelrotator.transform.position,target.transform.position);
		
		foreach (GameObject barrel in Barrels) {
			Constants.DrawDebugLine(barrel.transform.position,target.transform.position);
			barrel.transform.LookAt(target.transform.position);
		}
		
		// Keeps the rotator's own z so it turns only toward the target's x and y.
		Vector3 targetPosition = new Vector3 (target.transform.position.x,target.transform.position.y,Barrelrotator.transform.position.z);
		Barrelrotator.transform.LookAt(targetPosition);
	}
	
	IEnumerator RepeatFire(){
		while(true){
			yield return new WaitForSeconds(ROF);
			fire();
		}
	}
}
