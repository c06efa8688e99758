/*
 * Turns the turret toward the player's position with Z flattened to zero. On sea levels it chases
 * the player each frame with a deltaTime lerp. On other levels it sweeps from a saved rotation to
 * the target over Clock seconds, then saves a new starting rotation.
 */
using UnityEngine;
using AssemblyCSharp;

public class TurretPivot : MonoBehaviour {
	
	private PlayerEntity Player;
	private Quaternion InitialRotation;
    private float Clock = 5.0f;
    private float Tick = 5.0f;

    void Start() {
        Player = FindObjectOfType<PlayerEntity>();

		float x = Constant.CURRENT_LVL;
		// Levels 1 to 9 get 12 s and 11 to 19 get 8 s; levels 10 and 20, levels above 20 and
		// levels of zero or less get 4 s.
		if(x > 0 && x < 10) Clock = Tick = 12.0f;
		else if(x > 10 && x < 20) Clock = Tick = 8.0f;
		else Clock = Tick = 4.0f;
	}

    void Update() {
        if (Tick >= Clock) {
            Tick = 0.0f;
            InitialRotation = transform.rotation;
        }

		if(Constant.IsSeaLevel) {
				Vector3 dirToPlayer = (Player.transform.position.SetZ(0) - transform.position.SetZ(0));
				Quaternion toRotation = Quaternion.LookRotation(dirToPlayer);
				transform.rotation = Quaternion.Lerp(transform.rotation, toRotation,  Time.deltaTime);
		}
		else {
			Vector3 dirToPlayer = (Player.transform.position.SetZ(0) - transform.position.SetZ(0));
			Quaternion toRotation = Quaternion.LookRotation(dirToPlayer, transform.up);
			transform.rotation = Quaternion.Lerp(InitialRotation, toRotation, (Tick += Time.deltaTime)/Clock);
		}
	}
}
