using UnityEngine;

/// <summary>
/// Holds the turrets of a ship or land turret, so they can be switched off when it dies.
/// </summary>
public class ShipController : MonoBehaviour {

	public TurretController[] shipTurrets;
}
