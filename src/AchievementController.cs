/// <summary>
/// Achievements reached in a mission; handed on to PlayServicesManager.
/// </summary>
public static class AchievementController
{
	public static void UnlockAchievement(string achievementId) {
		PlayServicesManager.UnlockAchievement(achievementId);
	}
}
