/// <summary>
/// Tally of the mission being played: score, gold, XP, destruction score and kills.
/// </summary>
public class Scorecard
{
	private static Scorecard instance;

	/// <summary>
	/// Made on first call and shared afterwards; RewardSystem reads its totals from this same
	/// object.
	/// </summary>
	public static Scorecard GetInstance() {
		if(instance == null) {
			instance = new Scorecard();
		}
		return instance;
	}

	public int EnemiesKilled { get; set; }
	public int TotalEnemies { get; set; }

	private int score;
	private int gold;
	private int xp;
	private int destructionScore;

	/// <summary>
	/// Zeroes all six tallies, kill counts included; without it, a new mission's totals would add
	/// onto the previous one's.
	/// </summary>
	public void ClearScorecard() {
		score = 0;
		gold = 0;
		xp = 0;
		destructionScore = 0;
		EnemiesKilled = 0;
		TotalEnemies = 0;
	}

	/// <summary>
	/// The parameter hides the field, so this.score is needed; a negative amount lowers the total.
	/// </summary>
	public void AddScore(int score) {
		this.score += score;
	}

	public int GetScore() {
		return score;
	}

	public void AddGold(int gold) {
		this.gold += gold;
	}

	public int GetGold() {
		return gold;
	}

	public void AddXP(int xp) {
		this.xp += xp;
	}

	public int GetXP() {
		return xp;
	}

	public void AddDestructionScore(int score) {
		destructionScore += score;
	}

	public int GetDestructionScore() {
		return destructionScore;
	}
}
