using UnityEngine;

/// <summary>
/// The player's saved state, kept in PlayerPrefs under the keys below. A new player has no gold or
/// cash, the LittleBird, the yellow cannon selected, no rocket or bomb selected, nothing bought,
/// empty extra slots, ads shown, notifications on and the workshop tutorial still to do.
/// In the key formats {0} is the item's enum value as an int.
/// </summary>
public static class PlayerPreferenceManager
{
	public const string GOLD = "PLAYER_GOLD";
	public const string CASH = "PLAYER_CASH";
	public const string HAS_REMOVED_ADS = "HAS_REMOVED_ADS";
	public const string NOTIFICATION_ON = "NOTIFICATION_ON";
	public const string WORKSHOP_TUTORIAL_DONE = "WORKSHOP_TUTORIAL_DONE";
	public const string SELECTED_HELICOPTER = "SELECTED_HELICOPTER";
	public const string SELECTED_CANNON = "SELECTED_CANNON";
	public const string SELECTED_ROCKET = "SELECTED_ROCKET";
	public const string SELECTED_BOMB = "SELECTED_BOMB";
	public const string EXTRA_SLOT = "EXTRA_SLOT_{0}";
	public const string CANNON_BOUGHT = "CANNON_BOUGHT_{0}";
	public const string ROCKET_BOUGHT = "ROCKET_BOUGHT_{0}";
	public const string BOMB_BOUGHT = "BOMB_BOUGHT_{0}";
	// Number of attack upgrades applied to an item (0 to 10).
	public const string CANNON_UPGRADES = "CANNON_UPGRADES_{0}";
	public const string ROCKET_UPGRADES = "ROCKET_UPGRADES_{0}";

	/// <summary>
	/// Base attack and upgrade cap of each item, in enum order; they match CannonAttributeInfo and
	/// RocketAttributeInfo (Attack and UpgradeLevel) in WorkshopUIManager. Ten upgrades, one per
	/// column of TimerPreference's upgrade tables, take an item from its base to its cap.
	/// </summary>
	private static int[] CannonBaseAttack = new int[] { 30, 60, 100, 180 };
	private static int[] CannonAttackCap = new int[] { 45, 90, 160, 300 };
	private static int[] RocketBaseAttack = new int[] { 75, 150, 300, 450 };
	private static int[] RocketAttackCap = new int[] { 90, 180, 360, 570 };
	private const int UPGRADE_STEPS = 10;

	// Player health by StoreUIManager.StoreHeliType, as HEALTH in WorkshopUIManager's HeliAttributeDictionary.
	private static float[] HeliHealth = new float[] { 1000, 2000, 5000, 7000 };

	public static bool IsComingFromGamePlay = false;

	public static bool GetHasRemovedAds() {
		return PlayerPrefs.GetInt(HAS_REMOVED_ADS, 0) == 1;
	}

	public static bool IsNotificationOn() {
		return PlayerPrefs.GetInt(NOTIFICATION_ON, 1) == 1;
	}

	public static bool GetHasBeenThroughWorkshopTutorial() {
		return PlayerPrefs.GetInt(WORKSHOP_TUTORIAL_DONE, 0) == 1;
	}

	public static void SetHasBeenThroughWorkshopTutorial() {
		PlayerPrefs.SetInt(WORKSHOP_TUTORIAL_DONE, 1);
	}

	public static StoreUIManager.StoreHeliType GetSelectedHelicopter() {
		return (StoreUIManager.StoreHeliType)PlayerPrefs.GetInt(SELECTED_HELICOPTER, (int)StoreUIManager.StoreHeliType.LITTLEBIRD);
	}

	public static float GetPlayerHealth() {
		return HeliHealth[(int)GetSelectedHelicopter()];
	}

	public static int GetGold() {
		return PlayerPrefs.GetInt(GOLD, 0);
	}

	/// <summary>
	/// Negative to spend.
	/// </summary>
	public static void AddGold(int delta) {
		PlayerPrefs.SetInt(GOLD, GetGold() + delta);
	}

	public static int GetCash() {
		return PlayerPrefs.GetInt(CASH, 0);
	}

	public static void AddCash(int delta) {
		PlayerPrefs.SetInt(CASH, GetCash() + delta);
	}

	/// <summary>
	/// One character per item, '0' locked. Cannons follow the helicopter as
	/// WorkshopUIManager.ResolveCannons does; every rocket and bomb is open. Other options have none.
	/// </summary>
	public static string GetLockString(WorkshopUIManager.WorkshopOption option) {
		switch(option) {
			case WorkshopUIManager.WorkshopOption.CANNON:
				StoreUIManager.StoreHeliType heli = GetSelectedHelicopter();
				if(heli == StoreUIManager.StoreHeliType.APACHE) {
					return "1111";
				} else if(heli == StoreUIManager.StoreHeliType.HIND) {
					return "1110";
				}
				return "1100";
			case WorkshopUIManager.WorkshopOption.ROCKET:
			case WorkshopUIManager.WorkshopOption.BOMB:
				return "1111";
			default:
				return "";
		}
	}

	public static WorkshopUIManager.ExtraSlot GetExtraSlot(WorkshopUIManager.SlotType slot) {
		return (WorkshopUIManager.ExtraSlot)GetItemInt(EXTRA_SLOT, (int)slot, (int)WorkshopUIManager.ExtraSlot.NONE);
	}

	public static void SetExtraSlot(WorkshopUIManager.SlotType slot, WorkshopUIManager.ExtraSlot value) {
		SetItemInt(EXTRA_SLOT, (int)slot, (int)value);
	}

	// Cannons

	public static WorkshopUIManager.CannonType GetSelectedCannon() {
		return (WorkshopUIManager.CannonType)PlayerPrefs.GetInt(SELECTED_CANNON, (int)WorkshopUIManager.CannonType.YELLOW);
	}

	public static void SetSelectedCannon(WorkshopUIManager.CannonType type) {
		PlayerPrefs.SetInt(SELECTED_CANNON, (int)type);
	}

	/// <summary>
	/// Base attack plus a tenth of the way to the cap per upgrade. The steps are worked out from the
	/// saved count, so the tenth upgrade lands exactly on the cap.
	/// </summary>
	public static float GetCannonAttack(WorkshopUIManager.CannonType type) {
		return AttackAfter(CannonBaseAttack[(int)type], CannonAttackCap[(int)type], GetItemInt(CANNON_UPGRADES, (int)type, 0));
	}

	public static void IncreaseCannonAttack(WorkshopUIManager.CannonType type) {
		AddUpgrades(CANNON_UPGRADES, (int)type, 1);
	}

	public static void DecreaseCannonAttack(WorkshopUIManager.CannonType type) {
		AddUpgrades(CANNON_UPGRADES, (int)type, -1);
	}

	/// <summary>
	/// Attack as a share of the cap, 0..1 (the upgrade bar's full X scale is 1).
	/// </summary>
	public static float GetPercentageCannonAttack(WorkshopUIManager.CannonType type) {
		return GetCannonAttack(type) / CannonAttackCap[(int)type];
	}

	public static void SetCannonBought(WorkshopUIManager.CannonType type) {
		SetItemInt(CANNON_BOUGHT, (int)type, 1);
	}

	public static bool IsCannonBought(WorkshopUIManager.CannonType type) {
		return GetItemInt(CANNON_BOUGHT, (int)type, 0) == 1;
	}

	public static bool IsCannonLocked(WorkshopUIManager.CannonType type) {
		return GetLockString(WorkshopUIManager.WorkshopOption.CANNON)[(int)type] == '0';
	}

	// Rockets

	public static WorkshopUIManager.RocketType GetSelectedRocket() {
		return (WorkshopUIManager.RocketType)PlayerPrefs.GetInt(SELECTED_ROCKET, (int)WorkshopUIManager.RocketType.NONE);
	}

	public static void SetSelectedRocket(WorkshopUIManager.RocketType type) {
		PlayerPrefs.SetInt(SELECTED_ROCKET, (int)type);
	}

	/// <summary>
	/// Same scheme as GetCannonAttack. NONE (no rocket) has no attack.
	/// </summary>
	public static float GetRocketAttack(WorkshopUIManager.RocketType type) {
		if(type == WorkshopUIManager.RocketType.NONE) {
			return 0;
		}
		return AttackAfter(RocketBaseAttack[(int)type], RocketAttackCap[(int)type], GetItemInt(ROCKET_UPGRADES, (int)type, 0));
	}

	public static void IncreaseRocketAttack(WorkshopUIManager.RocketType type) {
		AddUpgrades(ROCKET_UPGRADES, (int)type, 1);
	}

	public static void DecreaseRocketAttack(WorkshopUIManager.RocketType type) {
		AddUpgrades(ROCKET_UPGRADES, (int)type, -1);
	}

	public static float GetPercentageRocketAttack(WorkshopUIManager.RocketType type) {
		return GetRocketAttack(type) / RocketAttackCap[(int)type];
	}

	public static void SetRocketBought(WorkshopUIManager.RocketType type) {
		SetItemInt(ROCKET_BOUGHT, (int)type, 1);
	}

	public static bool IsRocketBought(WorkshopUIManager.RocketType type) {
		return GetItemInt(ROCKET_BOUGHT, (int)type, 0) == 1;
	}

	public static bool IsRocketLocked(WorkshopUIManager.RocketType type) {
		return GetLockString(WorkshopUIManager.WorkshopOption.ROCKET)[(int)type] == '0';
	}

	// Bombs

	public static WorkshopUIManager.BombType GetSelectedBomb() {
		return (WorkshopUIManager.BombType)PlayerPrefs.GetInt(SELECTED_BOMB, (int)WorkshopUIManager.BombType.NONE);
	}

	public static void SetSelectedBomb(WorkshopUIManager.BombType type) {
		PlayerPrefs.SetInt(SELECTED_BOMB, (int)type);
	}

	/// <summary>
	/// Bombs keep their table attack; an upgrade raises the bomb's upgrade level.
	/// </summary>
	public static void IncreaseBombAttack(WorkshopUIManager.BombType type) {
		TimerPreference.IncrementBombUpgradeLevel((int)type);
	}

	public static void SetBombBought(WorkshopUIManager.BombType type) {
		SetItemInt(BOMB_BOUGHT, (int)type, 1);
	}

	public static bool IsBombBought(WorkshopUIManager.BombType type) {
		return GetItemInt(BOMB_BOUGHT, (int)type, 0) == 1;
	}

	public static bool IsBombLocked(WorkshopUIManager.BombType type) {
		return GetLockString(WorkshopUIManager.WorkshopOption.BOMB)[(int)type] == '0';
	}

	// The int saved under a key format for the item with that enum value.
	private static int GetItemInt(string format, int id, int defaultValue) {
		return PlayerPrefs.GetInt(string.Format(format, id), defaultValue);
	}

	private static void SetItemInt(string format, int id, int value) {
		PlayerPrefs.SetInt(string.Format(format, id), value);
	}

	private static void AddUpgrades(string format, int id, int delta) {
		SetItemInt(format, id, GetItemInt(format, id, 0) + delta);
	}

	private static float AttackAfter(int baseAttack, int cap, int upgrades) {
		// The integer product is divided last, so ten upgrades give exactly cap - baseAttack.
		return baseAttack + (upgrades * (cap - baseAttack)) / (float)UPGRADE_STEPS;
	}
}
