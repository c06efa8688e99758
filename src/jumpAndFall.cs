using UnityEngine;

/// <summary>
/// Death effect: throws the vehicle up and lets it fall back.
/// </summary>
public class jumpAndFall : MonoBehaviour {

	public float jumpForce = 10f;

	public void jump() {
		rigidbody.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
	}
}
