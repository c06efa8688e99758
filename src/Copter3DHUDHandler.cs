/*
 * A component holding only a radar object reference, with no behaviour.
 */
using UnityEngine;

public class Copter3DHUDHandler : MonoBehaviour {

	public GameObject radar;
}
