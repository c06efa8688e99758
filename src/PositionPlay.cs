using UnityEngine;

/// <summary>
/// Moves the workshop's Play button: one place on the extra-slot tab, another on the other tabs.
/// </summary>
public class PositionPlay : MonoBehaviour {

	public Vector3 DefaultPosition;
	public Vector3 ExtraSlotsPosition;

	public void PositionOtherwise() {
		transform.localPosition = DefaultPosition;
	}

	public void PositionOnExtraSlots() {
		transform.localPosition = ExtraSlotsPosition;
	}
}
