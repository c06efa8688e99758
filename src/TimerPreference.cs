/*
 * Keeps per-item cooldown timers, upgrade levels and pending attack values for helicopters,
 * missiles, bombs and cannons in PlayerPrefs. Keys are built with string.Format from the
 * constants, using the item ID and, for upgrade timers, also the upgrade ID. Set* stores the
 * current UTC time plus the table minutes as a string, and Get* parses it back, falling back to
 * now when the key is missing. CanUse* is true once the stored time is not in the future, and
 * Clear* stores now so the item is usable at once. Levels and pending attacks are stored beside
 * the timers and default to 0.
 */
using UnityEngine;
using System;

public class TimerPreference
{

	public const string WWII_APACHE_ATTACK_HELI_BUY_TIMER = "WWII_APACHE_ATTACK_HELI_BUY_TIMER_{0}";
	public const string WWII_APACHE_ATTACK_MISSLE_BUY_TIMER = "WWII_APACHE_ATTACK_MISSLE_BUY_TIMER_{0}";
	public const string WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER = "WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER_{0}_{1}";
	public const string WWII_APACHE_ATTACK_MISSLE_UPGRADE_ID = "WWII_APACHE_ATTACK_MISSLE_UPGRADE_ID_{0}";
	public const string WWII_APACHE_ATTACK_MISSLE_PENDING_ATTACK = "WWII_APACHE_ATTACK_MISSLE_PENDING_ATTACK_{0}";

	public const string WWII_APACHE_ATTACK_BOMB_BUY_TIMER = "WWII_APACHE_ATTACK_BOMB_BUY_TIMER_{0}";
	public const string WWII_APACHE_ATTACK_BOMB_UPGRADE_ID = "WWII_APACHE_ATTACK_BOMB_UPGRADE_ID_{0}";
	public const string WWII_APACHE_ATTACK_BOMB_PENDING_ATTACK = "WWII_APACHE_ATTACK_BOMB_PENDING_ATTACK_{0}";

	public const string WWII_APACHE_ATTACK_CANNON_BUY_TIMER = "WWII_APACHE_ATTACK_CANNON_BUY_TIMER_{0}";
	public const string WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER = "WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER_{0}_{1}";
	public const string WWII_APACHE_ATTACK_CANNON_UPGRADE_ID = "WWII_APACHE_ATTACK_CANNON_UPGRADE_ID_{0}";
	public const string WWII_APACHE_ATTACK_CANNON_PENDING_ATTACK = "WWII_APACHE_ATTACK_CANNON_PENDING_ATTACK_{0}";

	/// <summary>
	/// Set* and Clear* write these in-memory copies, but the Get* and CanUse* methods in this class
	/// read only PlayerPrefs.
	/// </summary>
	public static DateTime HeliBuy = DateTime.UtcNow;
	public static DateTime MissleBuy = DateTime.UtcNow;
	public static DateTime BombBuy = DateTime.UtcNow;
	public static DateTime CannonBuy = DateTime.UtcNow;
	public static DateTime CannonUpgrade = DateTime.UtcNow;
	public static DateTime MissleUpgrade = DateTime.UtcNow;

	/// <summary>
	/// Cooldown minutes, indexed by item ID. IDs 0 and 1 have no wait, and an ID outside 0–3 throws
	/// IndexOutOfRangeException in the matching Set method.
	/// </summary>
	public static int[] HeliBuyTime = new int[] { 0, 0, 45, 120 };
	public static int[] MissleBuyTime = new int[] { 0, 0, 30, 75 };
	public static int[] BombBuyTime = new int[] { 0, 0, 30, 75 };
	public static int[] CannonBuyTime = new int[] { 0, 0, 30, 75 };

	/// <summary>
	/// Rows are missile IDs 0–3 and columns are upgrade IDs 0–9, with values in minutes. For
	/// example, [3, 9] = 197 gives a wait of 11,820 seconds.
	/// </summary>
	public static int[,] MissleUpgrades = new int[,]{
		   { 0,  0,   0,   0,   0,   0,   0,   0, 7,  12 },
		   { 0,  0,   0,   0,   0,   0,   0,  10, 17,  30 },
		   { 0,  0,   0,   0,   0,   0,  15,  25, 46,  70 },
		   { 0,  0,   0,   0,   0,  22,  40,  67, 100, 197 }
		};

	public static int[,] BombUpgrades = new int[,]{
		   { 1,  1,   1,   1,   1,   1,   1,     1, 1,  1 },
		   { 1,  1,   1,   1,   1,   1,   1,     1, 1,  1 },
		   { 1,  1,   1,   1,   1,   1,   1,     1, 1,  1 },
		   { 1,  1,   1,   1,   1,   1,   1,     1, 1,  1 }
		};

	/// <summary>
	/// Same layout as MissleUpgrades. For example, [2, 6] = 10 gives a 600-second wait.
	/// </summary>
	public static int[,] CannonUpgrades = new int[,]{
		   { 0,  0,   0,   0,   0,   0,   0,     0, 5,  10 },
		   { 0,  0,   0,   0,   0,   0,   0,     7, 12,  15 },
		   { 0,  0,   0,   0,   0,   0,   10,   17, 30,  45 },
		   { 0,  0,   0,   0,   0,   15,  25,   46, 70,  105 }
		};

	public static void ClearHeliBuyTimer (int heliId)
	{
		HeliBuy = DateTime.UtcNow;
		// DateTime.ToString uses the current culture's default format, which keeps whole seconds
		// only. DateTime.Parse in the Get methods reads that format back.
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_HELI_BUY_TIMER, heliId), DateTime.UtcNow.ToString ());
	}

	public static void SetHeliBuyTimer (int heliId)
	{
		// For example, heliId 2 gives 60 × 45 = 2,700 seconds, so the helicopter unlocks 45
		// minutes from now.
		HeliBuy = DateTime.UtcNow.AddSeconds (60 * HeliBuyTime [heliId]);
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_HELI_BUY_TIMER, heliId), DateTime.UtcNow.AddSeconds (60 * HeliBuyTime [heliId]).ToString ());
	}

	public static DateTime GetHeliBuyTimer (int heliId)
	{
		// With no stored key, the default is now truncated to the second, so the result is never
		// later than now and CanUseHeli returns true.
		return DateTime.Parse (PlayerPrefs.GetString (string.Format (WWII_APACHE_ATTACK_HELI_BUY_TIMER, heliId), DateTime.UtcNow.ToString ()));
	}

	public static bool CanUseHeli (int heliId)
	{
		DateTime buyTimer = GetHeliBuyTimer (heliId);
		// The parsed value has Unspecified kind, and DateTime subtraction ignores kind, so it is
		// compared as a UTC time. A difference of exactly zero already counts as usable.
		if ((buyTimer - DateTime.UtcNow).TotalSeconds <= 0) {
			return true;
		} else {
			return false;
		}
	}

	public static void ClearMissleBuyTimer (int missleId)
	{
		MissleBuy = DateTime.UtcNow;
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_MISSLE_BUY_TIMER, missleId), DateTime.UtcNow.ToString ());
	}

	public static void SetMissleBuyTimer (int missleId)
	{
		MissleBuy = DateTime.UtcNow.AddSeconds (MissleBuyTime [missleId] * 60);
		// The stored string drops fractional seconds, so the persisted unlock time can be up to a
		// second earlier than MissleBuy.
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_MISSLE_BUY_TIMER, missleId), DateTime.UtcNow.AddSeconds (MissleBuyTime [missleId] * 60).ToString ());
	}

	public static DateTime GetMissleBuyTimer (int missleId)
	{
		return DateTime.Parse (PlayerPrefs.GetString (string.Format (WWII_APACHE_ATTACK_MISSLE_BUY_TIMER, missleId), DateTime.UtcNow.ToString ()));
	}

	public static bool CanUseMissle (int missleId)
	{
		DateTime buyTimer = GetMissleBuyTimer (missleId);
		if ((buyTimer - DateTime.UtcNow).TotalSeconds <= 0) {
			return true;
		} else {
			return false;
		}
	}

	public static void ClearMissleUpgradeTimer (int missleId, int upgradeId)
	{
		MissleUpgrade = DateTime.UtcNow;
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER, missleId, upgradeId), DateTime.UtcNow.ToString ());
	}

	public static void SetMissleUpgradeTimer (int missleId, int upgradeId)
	{
		MissleUpgrade = DateTime.UtcNow.AddSeconds (60 * MissleUpgrades [missleId, upgradeId]);
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER, missleId, upgradeId), DateTime.UtcNow.AddSeconds (60 * MissleUpgrades [missleId, upgradeId]).ToString ());
	}

	public static DateTime GetMissleUpgradeTimer (int missleId, int upgradeId)
	{
		return DateTime.Parse (PlayerPrefs.GetString (string.Format (WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER, missleId, upgradeId), DateTime.UtcNow.ToString ()));
	}

	public static bool CanUseMissleUpgrade (int missleId, int upgradeId)
	{
		// Returns before the table lookup, because MissleUpgrades has columns 0–9 only; any
		// upgradeId of 10 or more counts as always usable.
		if (upgradeId >= 10) {
			return true;
		}
		DateTime buyTimer = GetMissleUpgradeTimer (missleId, upgradeId);
		if ((buyTimer - DateTime.UtcNow).TotalSeconds <= 0) {
			return true;
		} else {
			return false;
		}
	}

	public static void IncrementMissleUpgradeLevel (int missleId)
	{
		// Read-modify-write with a default of 0, so the first call stores 1. This method sets no
		// upper limit.
		PlayerPrefs.SetInt (string.Format (WWII_APACHE_ATTACK_MISSLE_UPGRADE_ID, missleId), GetMissleUpgradeLevel (missleId) + 1);
	}

	public static int GetMissleUpgradeLevel (int missleId)
	{
		return PlayerPrefs.GetInt (string.Format (WWII_APACHE_ATTACK_MISSLE_UPGRADE_ID, missleId), 0);
	}

	public static void SetMisslePendingAttack (int missleId, float attack)
	{
		// Kept per missile ID and defaults to 0 when never set.
		PlayerPrefs.SetFloat (string.Format (WWII_APACHE_ATTACK_MISSLE_PENDING_ATTACK, missleId), attack);
	}

	public static float GetMisslePendingAttack (int missleId)
	{
		return PlayerPrefs.GetFloat (string.Format (WWII_APACHE_ATTACK_MISSLE_PENDING_ATTACK, missleId), 0);
	}

	public static void ClearBombBuyTimer (int bombId)
	{
		BombBuy = DateTime.UtcNow;
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_BOMB_BUY_TIMER, bombId), DateTime.UtcNow.ToString ());
	}

	public static void SetBombBuyTimer (int bombId)
	{
		BombBuy = DateTime.UtcNow.AddSeconds (60 * BombBuyTime [bombId]);
		// BombBuyTime matches MissleBuyTime, so bomb 3 waits 75 minutes (4,500 seconds).
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_BOMB_BUY_TIMER, bombId), DateTime.UtcNow.AddSeconds (60 * BombBuyTime [bombId]).ToString ());
	}

	public static DateTime GetBombBuyTimer (int bombId)
	{
		// A missing key falls back to now, so a bomb with no stored timer is usable at once.
		return DateTime.Parse (PlayerPrefs.GetString (string.Format (WWII_APACHE_ATTACK_BOMB_BUY_TIMER, bombId), DateTime.UtcNow.ToString ()));
	}

	public static bool CanUseBomb (int bombId)
	{
		DateTime buyTimer = GetBombBuyTimer (bombId);
		if ((buyTimer - DateTime.UtcNow).TotalSeconds <= 0) {
			return true;
		} else {
			return false;
		}
	}

	public static void IncrementBombUpgradeLevel (int bombId)
	{
		// A counter of its own, separate from the missile and cannon levels; it starts from 0 when
		// the key is absent.
		PlayerPrefs.SetInt (string.Format (WWII_APACHE_ATTACK_BOMB_UPGRADE_ID, bombId), GetBombUpgradeLevel (bombId) + 1);
	}

	public static int GetBombUpgradeLevel (int bombId)
	{
		return PlayerPrefs.GetInt (string.Format (WWII_APACHE_ATTACK_BOMB_UPGRADE_ID, bombId), 0);
	}

	public static void SetBombPendingAttack (int bombId, float attack)
	{
		PlayerPrefs.SetFloat (string.Format (WWII_APACHE_ATTACK_BOMB_PENDING_ATTACK, bombId), attack);
	}

	public static float GetBombPendingAttack (int bombId)
	{
		return PlayerPrefs.GetFloat (string.Format (WWII_APACHE_ATTACK_BOMB_PENDING_ATTACK, bombId), 0);
	}

	public static void ClearCannonBuyTimer (int cannonId)
	{
		CannonBuy = DateTime.UtcNow;
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_CANNON_BUY_TIMER, cannonId), DateTime.UtcNow.ToString ());
	}

	public static void SetCannonBuyTimer (int cannonId)
	{
		CannonBuy = DateTime.UtcNow.AddSeconds (CannonBuyTime [cannonId] * 60);
		// For example, cannonId 2 gives 30 × 60 = 1,800 seconds.
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_CANNON_BUY_TIMER, cannonId), DateTime.UtcNow.AddSeconds (CannonBuyTime [cannonId] * 60).ToString ());
	}

	public static DateTime GetCannonBuyTimer (int cannonId)
	{
		return DateTime.Parse (PlayerPrefs.GetString (string.Format (WWII_APACHE_ATTACK_CANNON_BUY_TIMER, cannonId), DateTime.UtcNow.ToString ()));
	}

	public static bool CanUseCannon (int cannonId)
	{
		DateTime buyTimer = GetCannonBuyTimer (cannonId);
		if ((buyTimer - DateTime.UtcNow).TotalSeconds <= 0) {
			return true;
		} else {
			return false;
		}
	}

	public static void ClearCannonUpgradeTimer (int cannonId, int upgradeId)
	{
		CannonUpgrade = DateTime.UtcNow;
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER, cannonId, upgradeId), DateTime.UtcNow.ToString ());
	}

	public static void SetCannonUpgradeTimer (int cannonId, int upgradeId)
	{
		CannonUpgrade = DateTime.UtcNow.AddSeconds (60 * CannonUpgrades [cannonId, upgradeId]);
		// The upgrade ID selects the column. For example, cannon 0 at upgrade 9 waits 10 minutes,
		// while upgrades 0–7 for that cannon have no wait.
		PlayerPrefs.SetString (string.Format (WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER, cannonId, upgradeId), DateTime.UtcNow.AddSeconds (60 * CannonUpgrades [cannonId, upgradeId]).ToString ());
	}

	public static DateTime GetCannonUpgradeTimer (int cannonId, int upgradeId)
	{
		return DateTime.Parse (PlayerPrefs.GetString (string.Format (WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER, cannonId, upgradeId), DateTime.UtcNow.ToString ()));
	}

	public static bool CanUseCannonUpgrade (int cannonId, int upgradeId)
	{
		// Same guard as CanUseMissleUpgrade: upgrade IDs 10 and above skip the 10-column table and
		// are always usable.
		if (upgradeId >= 10) {
			return true;
		}
		DateTime buyTimer = GetCannonUpgradeTimer (cannonId, upgradeId);
		if ((buyTimer - DateTime.UtcNow).TotalSeconds <= 0) {
			return true;
		} else {
			return false;
		}
	}

	public static void IncrementCannonUpgradeLevel (int cannonId)
	{
		// Like the missile and bomb counters, this reads the stored value through
		// GetCannonUpgradeLevel before writing it plus one.
		PlayerPrefs.SetInt (string.Format (WWII_APACHE_ATTACK_CANNON_UPGRADE_ID, cannonId), GetCannonUpgradeLevel (cannonId) + 1);
	}

	public static int GetCannonUpgradeLevel (int cannonId)
	{
		return PlayerPrefs.GetInt (string.Format (WWII_APACHE_ATTACK_CANNON_UPGRADE_ID, cannonId), 0);
	}

	public static void SetCannonPendingAttack (int cannonId, float attack)
	{
		PlayerPrefs.SetFloat (string.Format (WWII_APACHE_ATTACK_CANNON_PENDING_ATTACK, cannonId), attack);
	}

	public static float GetCannonPendingAttack (int cannonId)
	{
		return PlayerPrefs.GetFloat (string.Format (WWII_APACHE_ATTACK_CANNON_PENDING_ATTACK, cannonId), 0);
	}

}
