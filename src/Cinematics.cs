/*
 * Plays the opening cutscene once, and on later plays goes straight to the level. SetStart
 * schedules three rocket volleys, the buildings' destruction and the hand-over to gameplay.
 * MoveTowardsTarget calls MatchHeliRotation when the helicopter's path ends. The rockets array
 * that TriggerFire fills is reused when the level data is enabled.
 */
using UnityEngine;
using System.Collections;

public class Cinematics : MonoBehaviour
{

	public GameObject BuildingCamera;
	public GameObject Camera2;
	public GameObject Heli;
	public GameObject target;
	public NewCameraController camController;
	public HealthController Building1;
	public HealthController Building2;
	public GameObject Level1Data;
	public GameObject OriginalHeli;
	private bool rocketsSet = false;
	
	public StartAnimation AnimStart;


	// Use this for initialization
	void Start ()
	{
		// Zero means the cinematic has not been played yet; SetStart records it.
		if(PreferenceManager.GetCinematic() == 0)
		{
			AnimStart.gameObject.SetActive(true);
		}
		else
		{
			enableLevelData();
		}
	}
	
	public void SetStart()
	{
		Invoke("TriggerFire", 17f);
		Invoke("TriggerFire", 17.2f);
		Invoke("TriggerFire", 17.4f);	
		// Runs just after the last volley at 17.4 s and deals 5000 damage to each building.
		Invoke("DestroyBuilding", 17.42f);
		Invoke("enableLevelData", 40f);	
		rocketsSet = true;
		PreferenceManager.SetCinematic();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	private RocketController[] rc; 
	private void enableLevelData()
	{

		Level1Data.SetActive(true);
		// The first TriggerFire fills rc at 17 s, well before this runs at 40 s; this loop points
		// the rockets' collision ignoring at the gameplay helicopter instead.
		if(rocketsSet)
		{
			foreach (RocketController rk in rc) 
			{
				rk.ignoreCollision = OriginalHeli;
			}
		}
				
		FindObjectOfType<NewCameraController>().enabled = true;
		Heli.SetActive(false);
		gameObject.SetActive(false);
	}

	void DestroyBuilding()
	{
		Building1.getHitWithDamage(5000f);
		Building2.getHitWithDamage(5000f);
	}

	void TriggerFire()
	{
		rc = Heli.GetComponentsInChildren<RocketController>();
		foreach (RocketController rk in rc) 
		{
			rk.ignoreCollision = Heli;
		}
		camController.rockets[0].fire();
		camController.rockets[1].fire();
	}

	// enable camera which zooms the building after firing
	void EnableBuildingCamera()
	{
		BuildingCamera.SetActive(true);
		Invoke("DisableBuildingCamera", 2f);
	}

	void DisableBuildingCamera()
	{
		BuildingCamera.SetActive(false);
	}	

	void EnableCamera2()
	{
		Camera2.SetActive(true);
	}
	
	void DisableCamera2()
	{
		Camera2.SetActive(false);
	}

	Quaternion TargetRotation;	
	public void MatchHeliRotation()
	{
		TargetRotation = Quaternion.LookRotation( target.transform.position - Heli.transform.position,Vector3.up);
		if(gameObject.activeInHierarchy)
		{
			StartCoroutine("MatchRotation");
		}
	}

	IEnumerator MatchRotation()
	{	
		float rot = 0f;
		float time = 20f;
		while(rot < time)
		{
			yield return new WaitForEndOfFrame();
			rot += Time.deltaTime;
			// The factor rot/time climbs toward 1 over 20 s, and because each step lerps from the
			// current rotation, the turn is quick at first and then settles.
			Heli.transform.rotation = Quaternion.Lerp(Heli.transform.rotation, TargetRotation, rot / time);
		}
	}
}
