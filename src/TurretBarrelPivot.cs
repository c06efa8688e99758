/*
 * Aims the barrel at the player every frame. Off sea levels it keeps only the local X angle, so
 * the barrel only pitches.
 */
using UnityEngine;
using AssemblyCSharp;

public class TurretBarrelPivot : MonoBehaviour {
	private PlayerEntity Player;

	void Start() {
		Player = FindObjectOfType<PlayerEntity>();
	}

	void Update() {
		if(Constant.IsSeaLevel) {
			transform.LookAt(Player.transform.position, transform.up);
		}
		else {
			transform.LookAt(Player.transform.position, transform.right);
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.SetY(0).SetZ(0));			
		}
	}
}
