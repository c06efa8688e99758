/*
 * Plays an explosion effect and deals damage after a delay. The first call arms it, the effect
 * appears and hits the stored health controller after one second, and it hides and rearms three
 * seconds later.
 */
using UnityEngine;

public class AirCraftExplosion : MonoBehaviour
{
	public GameObject explosionPrefab;
	private bool demaged = false;
	private HealthController hc;
	private float damage1;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void activateExplosion(HealthController hcEnemy, float damage)
	{
		if(!explosionPrefab.activeInHierarchy && !demaged)
		{ 
			// Further calls are ignored until disableExplosion clears this flag.
			demaged = true;
			hc = hcEnemy;
			damage1 = damage;
			Invoke("enableExplosion",1f);
			Invoke("disableExplosion",4f);
		}
	
	}

	public void enableExplosion()
	{
		explosionPrefab.SetActive(true);	
		if(hc)
			hc.getHitWithDamage(damage1);
	}

	public void disableExplosion()
	{
		demaged = false;
		explosionPrefab.SetActive(false);	
	}

	
}
