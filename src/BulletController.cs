/*
 * Spawns a pooled bullet at this muzzle, sets its speed, direction, damage and owner flag, then
 * sends it "Fired" so the bullet starts its own lifetime. Player bullets take damage from the
 * saved cannon stat, and enemy bullets keep the inspector value.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {

	public GameObject smoke;
	public ConstantForce bulletConstant;
	public GameObject ignoreCollision;
	public float bulletSpeed = 300;
    public float damage = 1;
    private ConstantForce bulletPrefab;
	private BulletScript bullet;
    public bool isFiredByPlayer = true;
    void Start()
    {
        if (isFiredByPlayer)
        {
            // For example, an attack stat of 37 gives 37 / 7.4 = 5 damage per hit.
            damage = PlayerPreferenceManager.GetCannonAttack(PlayerPreferenceManager.GetSelectedCannon()) / 7.4F;
        }
    }

	public void fire() {
		if (smoke != null) {
			GameObject tempsmoke = Instantiate(smoke, transform.position, transform.rotation) as GameObject;
			tempsmoke.transform.parent = gameObject.transform;
		}
		
		bulletPrefab = PoolingSystem.Instance.InstantiateAPS(bulletConstant.name, transform.position, transform.rotation).GetComponent <ConstantForce>();

		// Pooled bullets are reused, so motion left from the previous flight is cleared before the
		// new force is set.
		bulletPrefab.rigidbody.velocity = Vector3.zero;
		bulletPrefab.rigidbody.angularVelocity = Vector3.zero;

		bulletPrefab.relativeForce = new Vector3(0, 0, bulletSpeed);

        if (isFiredByPlayer)
        {
		    bulletPrefab.rigidbody.velocity = bulletPrefab.transform.forward * bulletSpeed;
        }
        else
        {
            // Enemy bullets get no starting velocity; they only turn toward the Player-tagged
            // object and are driven by the relative force along local z.
            bulletPrefab.transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
        }

		bullet = bulletPrefab.gameObject.GetComponent <BulletScript>();
        bullet.damage = damage;
        bullet.isFiredByPlayed = isFiredByPlayer;
		
		Physics.IgnoreCollision(bulletPrefab.collider, ignoreCollision.collider);

		bulletPrefab.SendMessage("Fired");
	}


}
