/*
 * Launches pooled rockets from this launcher: fire resets and aims the rocket, copies damage and
 * sends Fired. The overloads can set the launcher's rotation first and switch on a named child of
 * the spawned rocket. Player rockets take damage from the saved rocket stat divided by 7.4.
 */
using UnityEngine;

public class RocketController : MonoBehaviour {

	public GameObject smoke;
	public ConstantForce rocketConstant;
	public GameObject ignoreCollision;
	public float rocketSpeed = 200;
	public float damage = 5;
    public bool isFiredByPlayer = false;
    private ConstantForce rocketPrefab;
	private RocketScript rocket;
    void Start()
    {
        if (isFiredByPlayer)
        {
            damage = PlayerPreferenceManager.GetRocketAttack(PlayerPreferenceManager.GetSelectedRocket()) / 7.4F;
        }
    }
	public void fire() {
		GameObject tempsmoke = Instantiate(smoke, transform.position, transform.rotation) as GameObject;
		tempsmoke.transform.parent = gameObject.transform;
		
		rocketPrefab = PoolingSystem.Instance.InstantiateAPS(rocketConstant.name, transform.position, transform.rotation).GetComponent <ConstantForce>();
					
		// A reused pooled rocket must lose its old motion before the new force applies.
		rocketPrefab.rigidbody.velocity = Vector3.zero;
		rocketPrefab.rigidbody.angularVelocity = Vector3.zero;
		rocketPrefab.relativeForce = new Vector3(0, 0, rocketSpeed);
        if (isFiredByPlayer)
        {
            rocketPrefab.rigidbody.velocity = rocketPrefab.transform.forward * rocketSpeed;
        }
        else
        {
            // Enemy rockets only turn to face the Player-tagged object and are pushed by the
            // relative force.
            Transform target = GameObject.FindGameObjectWithTag("Player").transform;
            rocketPrefab.transform.LookAt(target);
        }

		rocket = rocketPrefab.gameObject.GetComponent <RocketScript>();
		rocket.damage = damage;
		
		Physics.IgnoreCollision(rocketPrefab.collider, ignoreCollision.collider);
		
		rocketPrefab.SendMessage("Fired");
	}
	
	public void fire(string custom) {
		// An inactive launcher fires nothing and leaves rocketPrefab unchanged.
		if (!this.gameObject.activeSelf) {
			return;
		}
		
		fire();
		// The named child must exist under the spawned rocket.
		rocketPrefab.transform.FindChild(custom).gameObject.SetActive(true);
	}
	
	public void fire(string custom, Quaternion rot) {
		if (!this.gameObject.activeSelf) {
			return;
		}
		
		transform.rotation = rot;
		fire();
		rocketPrefab.transform.FindChild(custom).gameObject.SetActive(true);
	}
}
