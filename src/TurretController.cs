using UnityEngine;

/// <summary>
/// Fires every cannon and rocket launcher under the turret.
/// </summary>
public class TurretController : MonoBehaviour {

	public void fire() {
		// A disabled turret (dead unit) stays silent even if a firing loop keeps calling.
		if (!enabled) {
			return;
		}
		foreach (BulletController bullet in GetComponentsInChildren<BulletController>()) {
			bullet.fire();
		}
		foreach (RocketController rocket in GetComponentsInChildren<RocketController>()) {
			rocket.fire();
		}
	}
}
