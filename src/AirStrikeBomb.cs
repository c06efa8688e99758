using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour {

	//Bomb will recycle to pool 1.5sec after exploding
	private const float RECYCLE_TIME = 1.5f;

	public ParticleEmitter particles;
	private float playerY;
	private float diff;
	private float speed = 30.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Resets the bomb for reuse from the pool: shown, with the explosion particles and their
	/// collider off until it detonates.
	/// </summary>
	private void onSpawn(){
		renderer.enabled = true;
		particles.emit = false;
		particles.collider.enabled = false;
	}

	/// <summary>
	/// pY is the height at which the bomb explodes; it starts falling at 30 units per second.
	/// </summary>
	public void dropBomb(float pY){
		onSpawn ();

		playerY = pY;
		StartCoroutine ("drop");
	}

	private IEnumerator drop(){
		while (true) {
			// The first step waits a frame so the fall starts after the drop call returns.
			yield return new WaitForEndOfFrame();

			//Get difference of height between player and bomb
			diff = transform.position.y - playerY;

			//move towards player height
			transform.Translate (0.0f, -(speed * Time.deltaTime), 0.0f);

			//explode bomb if reaches player height
			if (diff <= 0.5f) {
				// Stopping here keeps the bomb from exploding again on later frames.
				StopCoroutine("drop");
				playExplosion();
			}

			yield return Methods._sync(this);
		}
	}

	private void playExplosion(){
		Methods.playSound (audio);
		renderer.enabled = false;
		particles.collider.enabled = true;
		particles.emit = true;
		StartCoroutine ("recycleBomb");
	}

	/// <summary>
	/// Returns the bomb to the pool 1.5 seconds after the explosion, leaving the particles time to
	/// play.
	/// </summary>
	private IEnumerator recycleBomb(){
		yield return new WaitForSeconds(RECYCLE_TIME);
		this.Recycle ();
	}
}
