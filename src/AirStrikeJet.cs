using UnityEngine;

/// <summary>
/// Flies level towards targetShip and, once within 300 units, triggers the explosions placed under
/// that ship.
/// </summary>
public class AirStrikeJet : MonoBehaviour {
	public float Damage
	{
		get
		{
			return this.AircraftDamage;
		}
		set
		{
			this.AircraftDamage = value;
		}
	}
	//Air craft's Total Default DPS value
	private float AircraftDamage = 40.0f; 

	private GameObject[] Ships;
	private GameObject player;

	public GameObject targetShip;

	 private AirCraftExplosion[] StrikeEffect;

	//All Aircraft Move at same speed
	private float speed = 70.0f;
	private float distanceThreshold = 300.0f;
	public bool isCinematics = false; 
	private bool exploded = false;

	// Use this for initialization
	void Start () {
		// In cinematics the jet sound is held back 6 seconds; otherwise it plays at once.
		player = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER);
		if (isCinematics) {
				Invoke("PlayJetSound", 6);
		}
		else
		{
			GetComponent<AudioSource>().Play();
		}
			// The explosion effects are children of the target ship, so targetShip must be set
			// before Start runs.
			StrikeEffect = targetShip.GetComponentsInChildren<AirCraftExplosion>();
		//make sure no bombs go downward while moving
		transform.LookAt (new Vector3(targetShip.transform.position.x, //Target X, Y, Z Position
		                              this.transform.position.y, //Aircraft height fixed
		                              targetShip.transform.position.z));
	}

	 private void PlayJetSound()
	{       
		GetComponent<AudioSource>().Play();
	}

	// Update is called once per frame
	void Update () {
		if (targetShip)
		 {
			transform.Translate (Vector3.forward*speed*Time.deltaTime, Space.Self);
			float distance = Vector3.Distance(transform.position, targetShip.transform.position);
			if (distance<=distanceThreshold)

			{
				// The exploded flag lets only the first effect fire, and only once for each jet.
				foreach (AirCraftExplosion bomb in StrikeEffect )
				{
					if(!exploded)
					{
						bomb.activateExplosion(targetShip.GetComponent<HealthController>(),this.Damage);
						Invoke("disableAircraft", 10);
						
						exploded=true;
					}
				}
			}
			// This is scheduled again every frame while the target exists, so the jet is destroyed
			// 15 seconds after the first frame.
			Invoke("disableAircraft", 15);
		}
	}
	
	public void disableAircraft()
	{
		if (gameObject)
		{
			Destroy(gameObject);
		}
	}
}
