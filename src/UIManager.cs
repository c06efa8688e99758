using UnityEngine;

/// <summary>
/// Switches between the screens: the one left gets OnDisappear, the one opened OnAppear. The
/// screens are set in the Inspector.
/// </summary>
public class UIManager : MonoBehaviour {

	public WorkshopUIManager Workshop;
	public StoreUIManager Store;
	public FailCompleteUIManager FailComplete;

	private UIManagerComponent currentScreen;

	public void GotoWorkshop() {
		Goto(Workshop);
	}

	public void GotoStore() {
		Goto(Store);
	}

	/// <summary>
	/// End of a mission: logs the result, pays the gold and cash rewards into the saved balances,
	/// counts one game played and opens the result screen. The two bonus scores are always 0 from
	/// the callers.
	/// </summary>
	public void GotoFailComplete(int missionScore, int destructionScore, int bonusScore1, int bonusScore2,
			int xpReward, int goldReward, int cashReward, FailCompleteUIManager.WinFailContext winFailContext) {
		Debug.Log(string.Format("Mission result {0}: score {1}, destruction {2}, bonus {3}/{4}, XP {5}, gold {6}, cash {7}",
			winFailContext, missionScore, destructionScore, bonusScore1, bonusScore2, xpReward, goldReward, cashReward));
		PlayerPreferenceManager.AddGold(goldReward);
		PlayerPreferenceManager.AddCash(cashReward);
		PreferenceManager.NumberOfTimesGameIsPlayed++;
		Goto(FailComplete);
	}

	private void Goto(UIManagerComponent screen) {
		if(currentScreen != null) {
			currentScreen.OnDisappear();
		}
		currentScreen = screen;
		screen.OnAppear();
	}
}
