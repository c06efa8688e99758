using UnityEngine;

/// <summary>
/// While enable is set, keeps this object facing the player.
/// </summary>
public class LookAtScript : MonoBehaviour {

	public bool enable;
	private PlayerEntity player;

	void Start () {
		player = FindObjectOfType<PlayerEntity>();
	}

	void Update () {
		if (enable) {
			transform.LookAt(player.transform.position);
		}
	}
}
