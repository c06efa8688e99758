using UnityEngine;

/// <summary>
/// In-mission tutorial: the bomb step, then the coin bomb step.
/// </summary>
public class TutorialHandler : MonoBehaviour {

	public GameData.TutorialStep currentStep = GameData.TutorialStep.USE_BOMB;

	public GameData.TutorialStep getCurrentTutorialStep() {
		return currentStep;
	}

	public void BombButtonPressed() {
		currentStep = GameData.TutorialStep.USE_COINBOMB;
	}

	public void coinBombButtonPressed() {
		currentStep = GameData.TutorialStep.DONE;
	}
}
