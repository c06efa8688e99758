using UnityEngine;

/// <summary>
/// The player unit: counts its bombs and drops them.
/// </summary>
public class PlayerEntity : MonoBehaviour {

	/// <summary>
	/// Prefab with a RocketScript and a Rigidbody with ConstantForce, so it falls and does area
	/// damage where it lands.
	/// </summary>
	public GameObject bomb;
	public float bombDropOffset = 2f;

	public int getBombCount() {
		return PreferenceManager.GetWeaponBought(Constant.Player_Secondary_Weapon_Type.Bomb);
	}

	public void fireBomb(Quaternion rotation) {
		GameObject bombObject = Instantiate(bomb, transform.position - Vector3.up * bombDropOffset, rotation) as GameObject;
		// Starts the RocketScript timeout, as the rocket launchers do.
		bombObject.SendMessage("Fired");
	}
}
