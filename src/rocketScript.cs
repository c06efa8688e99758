/*
 * Controls a pooled rocket: Fired schedules a timeout, and Update turns the rocket toward target
 * if one is set. The first collision that counts spawns an explosion, deals direct or splash
 * damage and sends the rocket back to the pool through KillObject.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour {

	public GameObject explosionParticle;
	public GameObject explosionParticle_Water;
	public Transform target;
	public float damage = 3;
	public float timeOut = 3.0f;
	public float rotationTolerance = 1;
	
	void Fired() {
		Invoke("KillObject", timeOut);
	}

	void Update() {
		if(target != null) {
			Vector3 rot = transform.rotation.eulerAngles;
			transform.LookAt(target);
			// Eases the euler angles toward facing the target by Time.deltaTime *
			// rotationTolerance of the way per frame, e.g. about 0.016 at 60 fps.
			transform.rotation = Quaternion.Euler( Vector3.Lerp( 
			        rot, transform.rotation.eulerAngles, 
			        Time.deltaTime * rotationTolerance ) );
		}
	}
	
	void OnCollisionEnter(Collision target) {
        // Filtering collision with the missile
       
        if (target.collider.name.Contains ("MisslePrefab"))
			return;

		ContactPoint contact = target.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);

		if (target.collider.name.Equals ("Water00") && explosionParticle_Water != null)
			PoolingSystem.Instance.InstantiateAPS(explosionParticle_Water.name, contact.point, rotation).SendMessage("Awake");
		else
			PoolingSystem.Instance.InstantiateAPS(explosionParticle.name, transform.position, rotation).SendMessage("Awake");

        // Unlike bullets, rockets deal splash damage whoever fired them, within 20 units, to every
        // non-Player collider with a HealthController.
        if (target.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
        }
        else
        {
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, 20);
            foreach (Collider c in hitColliders)
            {
                if (!c.CompareTag(Constants.TANK3D_TAG_PLAYER))
                {
                    HealthController hp = c.GetComponent<HealthController>();
                    if (hp != null)
                    {
                        print("Damaging" + c.name);
                        hp.getHitWithDamage(damage);
                    }
                }
            }
        }
		
		KillObject();
    }
	
	protected void KillObject() {
		ParticleEmitter emmitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		
		if (emmitter != null) {
			emmitter.emit = false;
		}
		
		ParticleAnimator animator = gameObject.GetComponentInChildren<ParticleAnimator>();
		
		if (animator != null) {
			animator.autodestruct = true;
		}
		
		CancelInvoke("KillObject");
		
		// The target is cleared so a reused rocket does not keep homing on the old target.
		target = null;
		PoolingSystem.DestroyAPS(gameObject);
	}
}
