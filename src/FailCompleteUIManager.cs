using UnityEngine;

/// <summary>
/// The result screen shown at the end of a mission (opened by UIManager.GotoFailComplete).
/// </summary>
public class FailCompleteUIManager : UIManagerComponent {

	public enum WinFailContext {
		LEVEL_COMPLETED,
		MISSILE_DESTROYED,
		WIN
	}
}
