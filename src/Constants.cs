using UnityEngine;

/// <summary>
/// Tags, achievement ids, the rush price and the running totals of a mission.
/// </summary>
public static class Constants
{
	public const string TANK3D_TAG_PLAYER = "Player";
	public const string TANK3D_TAG_ENEMY = "Enemy";
	public const string TANK3D_TAG_AIRATTACK = "AirAttack";
	public const string TANK3D_TAG_SAM = "SAM";

	public const string ACHIEVEMENT_ID_USE_BOMB = "YOUR_USE_BOMB_ACHIEVEMENT_ID";
	public const string ACHIEVEMENT_ID_USE_COINBOMB = "YOUR_USE_COINBOMB_ACHIEVEMENT_ID";

	/// <summary>
	/// Minutes of a running timer that one gold rushes.
	/// </summary>
	public const float PerGoldTime = 2f;

	// Cash and gold of the kills so far.
	public static int currentCash = 0;
	public static int currentCoin = 0;

	public static void DrawDebugLine(Vector3 from, Vector3 to) {
		Debug.DrawLine(from, to);
	}
}
