using UnityEngine;

/// <summary>
/// On-screen marker of a 3D target.
/// </summary>
public class SceneToUIPosition : MonoBehaviour {

	public GameObject arrow;

	public void ActiveArrow() {
		arrow.SetActive(true);
	}
}
