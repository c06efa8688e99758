/// <summary>
/// Ids of the workshop achievements (placeholders until the game is registered).
/// </summary>
public static class GooglePlayAchievementHandler
{
	public const string GUN_NUT_ACHIEVEMENT_ID = "YOUR_GUN_NUT_ACHIEVEMENT_ID";
	public const string BLING_BLING_ACHIEVEMENT_ID = "YOUR_BLING_BLING_ACHIEVEMENT_ID";
	public const string AGENT_OF_WAR_ACHIEVEMENT_ID = "YOUR_AGENT_OF_WAR_ACHIEVEMENT_ID";
	public const string TO_THE_TOP_ACHIEVEMENT_ID = "YOUR_TO_THE_TOP_ACHIEVEMENT_ID";
	public const string A_BUNCH_OF_BOMBS_ACHIEVEMENT_ID = "YOUR_A_BUNCH_OF_BOMBS_ACHIEVEMENT_ID";
	public const string MISSLE_MADNESS_ACHIEVEMENT_ID = "YOUR_MISSLE_MADNESS_ACHIEVEMENT_ID";
}
