using UnityEngine;

/// <summary>
/// Drives the first-time workshop tutorial: open the rocket tab, pick the starter pack (its gold
/// is given), buy it (free in the tutorial), upgrade it. WorkshopUIManager calls each step while
/// the tutorial is not yet done; the last one ends it for good.
/// </summary>
public class MenusTutorialManager : MonoBehaviour {

	public enum TutorialStep {
		NONE,
		STARTER_PACK,
		GOLD_INCREMENT,
		UPGRADE_STARTER_PACK,
		LEVEL_ONE_SELECTION
	}

	// Price of the Starter Pack in WorkshopUIManager's RocketAttributeInfo.
	public const int STARTER_PACK_PRICE = 25;

	public TutorialStep CurrentStep { get; private set; }

	private bool goldGiven = false;

	public void EnforceStarterPack() {
		SetStep(TutorialStep.STARTER_PACK);
	}

	/// <summary>
	/// Gives the gold the starter pack costs, once, so the buy passes BuyRocket's gold check.
	/// </summary>
	public void EnforceGoldIncrement() {
		SetStep(TutorialStep.GOLD_INCREMENT);
		if(!goldGiven) {
			goldGiven = true;
			PlayerPreferenceManager.AddGold(STARTER_PACK_PRICE);
		}
	}

	public void EnforceUpgradeStarterPack() {
		SetStep(TutorialStep.UPGRADE_STARTER_PACK);
	}

	/// <summary>
	/// The starter pack is upgraded: the workshop tutorial is over and is not shown again.
	/// </summary>
	public void EnforceLevelOneSelection() {
		SetStep(TutorialStep.LEVEL_ONE_SELECTION);
		PlayerPreferenceManager.SetHasBeenThroughWorkshopTutorial();
	}

	private void SetStep(TutorialStep step) {
		CurrentStep = step;
		Debug.Log("Workshop tutorial: " + step);
	}
}
