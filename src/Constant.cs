using UnityEngine;

/// <summary>
/// State of the level being played and a few shared game values. Not to be confused with Constants.
/// </summary>
public static class Constant
{
	public enum PlayerTransport {
		Helicopter,		// the LittleBird, which carries no bombs
		BombHelicopter	// the Kawasaki, Hind and Apache
	}

	public enum Player_Secondary_Weapon_Type {
		Bomb,
		CoinBomb,
		Shield
	}

	public enum Sounds {
		MISSILEEXPLOSION
	}

	public static bool IsSeaLevel = false;
	public static int CURRENT_LVL = 1;
	public static bool IS_TUTORIAL_ACTIVE = false;
	public static bool playWithOneTimeChopperOffer = false;

	public static PlayerTransport CachedSelectedHeli {
		get {
			if(PlayerPreferenceManager.GetSelectedHelicopter() == StoreUIManager.StoreHeliType.LITTLEBIRD) {
				return PlayerTransport.Helicopter;
			}
			return PlayerTransport.BombHelicopter;
		}
	}

	public static int SHEILD_INVETORY_COUNT {
		get {
			return PreferenceManager.GetWeaponBought(Player_Secondary_Weapon_Type.Shield);
		}
	}

	public static void pauseGame() {
		Time.timeScale = 0;
	}

	public static void resumeGame() {
		Time.timeScale = 1;
	}
}
