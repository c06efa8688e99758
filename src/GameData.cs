/// <summary>
/// Holds only a tutorial step enum: bomb, coin bomb, then done.
/// </summary>
public static class GameData {

	public enum TutorialStep {
		USE_BOMB,
		USE_COINBOMB,
		DONE
	}
}
