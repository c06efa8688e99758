using UnityEngine;

/// <summary>
/// Google Play services: achievements are reported through Social.
/// </summary>
public static class PlayServicesManager
{
	public static void UnlockAchievement(string achievementId) {
		Social.ReportProgress(achievementId, 100, (bool success) => {
			if(success) {
				Debug.Log("Achievement unlocked: " + achievementId);
			} else {
				Debug.Log("Achievement not unlocked: " + achievementId);
			}
		});
	}
}
