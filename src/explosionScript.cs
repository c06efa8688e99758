using UnityEngine;

public class explosionScript : MonoBehaviour {

	bool detachChildren = false;
	public float timeOut = 1.0f;
	
	/// <summary>
	/// Spawners also send Awake when an object is reused, so the old timer is cancelled and a full
	/// timeOut starts again before the object goes back to the pool.
	/// </summary>
	void Awake () {
		CancelInvoke("DestroyNow");
		Invoke("DestroyNow", timeOut);
	}

	void DestroyNow() {
		if (detachChildren) {
			transform.DetachChildren();
		}

        PoolingSystem.DestroyAPS(gameObject);
	}
}
