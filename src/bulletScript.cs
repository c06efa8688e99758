/*
 * Handles a pooled bullet after launch: Fired starts a timeout, and on the first collision the
 * bullet spawns a pooled explosion, deals damage and returns itself to the pool through
 * KillObject.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {


    public bool isFiredByPlayed = false;

	public GameObject explosionParticle;
	public GameObject explosionParticle_Water;
	public float damage = 1;
	public float timeOut = 3.0f;

	void Fired() {
		Invoke("KillObject", timeOut);
	}
	
	void OnCollisionEnter(Collision target) {
		ContactPoint contact = target.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);

		// Colliders named Water00 get the water explosion when one is set, and everything else
		// uses explosionParticle. Awake is sent again because pooled objects are reused.
		if (target.collider.name.Equals ("Water00") && explosionParticle_Water != null)
			PoolingSystem.Instance.InstantiateAPS(explosionParticle_Water.name, contact.point, rotation).SendMessage("Awake");
		else
			PoolingSystem.Instance.InstantiateAPS(explosionParticle.name, contact.point, rotation).SendMessage("Awake");

        // A Player-tagged object that is hit takes the full damage directly; otherwise only
        // bullets fired by the player deal splash damage.
        if (target.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            target.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
        }
        else if (isFiredByPlayed)
        {
            // Every non-Player collider with a HealthController within 10 units takes damage once
            // per collider, so an object with several colliders can be hit more than once.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, 10);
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

    void KillObject()
    {
        ParticleEmitter emmitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		
		if (emmitter != null) {
			emmitter.emit = false;
		}
		
		ParticleAnimator animator = gameObject.GetComponentInChildren<ParticleAnimator>();
		
		if (animator != null) {
			animator.autodestruct = true;
		}
		// Cancels the pending timeout so it cannot fire on this object after it is reused from the
		// pool.
		CancelInvoke("KillObject");
		PoolingSystem.DestroyAPS(gameObject);
    }
}
