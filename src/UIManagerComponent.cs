using UnityEngine;

/// <summary>
/// A screen that UIManager switches to and from. The screen is its own GameObject: shown on
/// OnAppear, hidden on OnDisappear.
/// </summary>
public class UIManagerComponent : MonoBehaviour {

	public virtual void OnAppear() {
		gameObject.SetActive(true);
	}

	public virtual void OnDisappear() {
		gameObject.SetActive(false);
	}
}
