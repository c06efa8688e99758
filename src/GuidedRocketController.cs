/*
 * Fires a newly instantiated rocket from this launcher, gives it a flat velocity from the
 * launcher's yaw, copies damage and picks the nearest enemy-tagged object as the target.
 * FixedUpdate then steers the homingMissile body toward that target, turning it by at most turn
 * degrees per physics step.
 */
using UnityEngine;

public class GuidedRocketController : MonoBehaviour {

	public Rigidbody homingMissile;
	private AudioClip missileClip;
	private Transform target;
	public float fuseDelay = 0.0f;
	public GameObject smoke;
	public ConstantForce rocketConstant;
	public GameObject ignoreCollision;
	public GameObject missileMod;
	public ParticleSystem SmokePrefab;

	public float rocketSpeed;
	public float damage;
    public float ammoCount;
	public float missileVelocity = 100f;
	public float turn = 20f;

	private ConstantForce rocketPrefab;
	private RocketScript rocket;

	void Start(){
		rocketSpeed = 100;
	}
	public void fire() {
		GameObject tempsmoke = Instantiate(smoke, transform.position, transform.rotation) as GameObject;
		tempsmoke.transform.parent = gameObject.transform;

		rocketPrefab =(ConstantForce) Instantiate(rocketConstant, transform.position, transform.rotation);

		rocketPrefab.relativeForce = new Vector3(0, 0, rocketSpeed);

		// The heading comes from yaw alone: 90 degrees gives x ≈ 1 and z ≈ 0, so the rocket starts
		// level along world x whatever the launcher's pitch.
		float x = Mathf.Sin ((transform.rotation.eulerAngles.y*3.14f)/180);
		float z = Mathf.Cos ((transform.rotation.eulerAngles.y*3.14f)/180);

		rocketPrefab.rigidbody.velocity = new Vector3(x*rocketSpeed, 0, z*rocketSpeed);

		rocket = rocketPrefab.gameObject.GetComponent <RocketScript>();
		rocket.damage = damage;
		
		Physics.IgnoreCollision(rocketPrefab.collider, ignoreCollision.collider);

		// Squared distances are compared, which gives the same order as real distances without a
		// square root. If there are no enemies, target keeps its previous value.
		float shortestDistance = Mathf.Infinity;
		
		GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		
		foreach (GameObject go in gos) {
			Vector3 diff = (go.transform.position - transform.position);
			float curDistance = diff.sqrMagnitude;
			if (curDistance < shortestDistance) {
				shortestDistance = curDistance;
				target = go.transform;
			}
		}

	}

	void FixedUpdate () 
	{
		// Nothing is steered until fire has found a target and homingMissile is assigned.
		if(target == null|| homingMissile == null)
			return;
		homingMissile.velocity = transform.forward * missileVelocity;
		
		var rotation = Quaternion.LookRotation(target.position - transform.position);
		homingMissile.MoveRotation (Quaternion.RotateTowards(transform.rotation, rotation, turn));
	}
}
