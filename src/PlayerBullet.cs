using UnityEngine;
using System.Collections;

/// <summary>
/// A bullet that a coin bomb can turn into a coin; a coin flies to its target and pays coinValue
/// gold when it gets there.
/// </summary>
public class PlayerBullet : MonoBehaviour {

	public bool isPlayerBullet;
	public bool canConvertToCoin = true;
	public bool isCoin;
	public int coinValue;

	public void startFollowShot(GameObject target, float speed, float time) {
		StartCoroutine(followShot(target, speed, time));
	}

	/// <summary>
	/// Moves toward the target at speed units per second until it arrives or time runs out.
	/// </summary>
	IEnumerator followShot(GameObject target, float speed, float time) {
		float elapsed = 0f;
		while (elapsed < time) {
			float distance = Vector3.Distance(transform.position, target.transform.position);
			float step = speed * Time.deltaTime;
			if (distance <= step) {
				transform.position = target.transform.position;
				if (isCoin) {
					PlayerPreferenceManager.AddGold(coinValue);
				}
				gameObject.SetActive(false);
				yield break;
			}
			transform.position = transform.position + (target.transform.position - transform.position) * (step / distance);
			elapsed += Time.deltaTime;
			yield return null;
		}
	}
}
