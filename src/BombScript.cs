using UnityEngine;

/// <summary>
/// Explosion used by the boss tank's destruction sequence.
/// </summary>
public class BombScript : MonoBehaviour {

	public GameObject particleBoom;
	public Vector3 posOffset;
}
