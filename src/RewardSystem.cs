/// <summary>
/// End-of-mission rewards: what the Scorecard tallied. The score is paid out as cash as well.
/// </summary>
public class RewardSystem
{
	private static RewardSystem instance;

	public static RewardSystem GetInstance() {
		if(instance == null) {
			instance = new RewardSystem();
		}
		return instance;
	}

	public int GetMissionScore(bool isWon) {
		return Scorecard.GetInstance().GetScore();
	}

	public int GetDestructionScore() {
		return Scorecard.GetInstance().GetDestructionScore();
	}

	public int GetXPReward(bool isWon) {
		return Scorecard.GetInstance().GetXP();
	}

	public int GetGoldReward(bool isWon) {
		return Scorecard.GetInstance().GetGold();
	}

	public int GetCashReward(bool isWon) {
		return Scorecard.GetInstance().GetScore();
	}
}
