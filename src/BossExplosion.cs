using UnityEngine;

public class BossExplosion : MonoBehaviour {

	public GameObject Explosion;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows the explosion object that has been placed beforehand.
	/// </summary>
	public void Explode()
	{
		Explosion.SetActive(true);		
	}

}
