using UnityEngine;

/// <summary>
/// Second saved store, beside PlayerPreferenceManager: the play count, the intro flag and the
/// secondary-weapon inventory. Coins are the same gold balance PlayerPreferenceManager keeps.
/// </summary>
public static class PreferenceManager
{
	public const string GAMES_PLAYED = "GAMES_PLAYED";
	public const string CINEMATIC_PLAYED = "CINEMATIC_PLAYED";
	// {0} is the Constant.Player_Secondary_Weapon_Type as an int.
	public const string SECONDARY_WEAPON_COUNT = "SECONDARY_WEAPON_COUNT_{0}";

	/// <summary>
	/// Finished missions; UIManager.GotoFailComplete adds one for each.
	/// </summary>
	public static int NumberOfTimesGameIsPlayed {
		get {
			return PlayerPrefs.GetInt(GAMES_PLAYED, 0);
		}
		set {
			PlayerPrefs.SetInt(GAMES_PLAYED, value);
		}
	}

	public static int GetCinematic() {
		return PlayerPrefs.GetInt(CINEMATIC_PLAYED, 0);
	}

	public static void SetCinematic() {
		PlayerPrefs.SetInt(CINEMATIC_PLAYED, 1);
	}

	/// <summary>
	/// How many of the weapon are left.
	/// </summary>
	public static int GetWeaponBought(Constant.Player_Secondary_Weapon_Type type) {
		return PlayerPrefs.GetInt(string.Format(SECONDARY_WEAPON_COUNT, (int)type), 0);
	}

	/// <summary>
	/// Adds count to what is left (bought or picked up).
	/// </summary>
	public static void SetWeaponBought(Constant.Player_Secondary_Weapon_Type type, int count) {
		PlayerPrefs.SetInt(string.Format(SECONDARY_WEAPON_COUNT, (int)type), GetWeaponBought(type) + count);
	}

	/// <summary>
	/// Takes count away from what is left (used).
	/// </summary>
	public static void SetWeaponConsumed(Constant.Player_Secondary_Weapon_Type type, int count) {
		SetWeaponBought(type, -count);
	}

	public static bool AllBoughtAndUpgraded() {
		return WorkshopUIManager.AllGunsFullyUpgraded() && WorkshopUIManager.AllRocketsFullyUpgraded() && WorkshopUIManager.AllBombsBought();
	}

	public static void addCoins(int coins) {
		PlayerPreferenceManager.AddGold(coins);
	}
}
