/*
 * Tests the workshop screen's rules for buying, upgrading, rushing and extra slots through
 * WorkshopUIManager, with gold, cash, loadout and timers read back through PlayerPreferenceManager
 * and TimerPreference over PlayerPrefs. Scene builds the menu the way the game opens it: a
 * workshop filled with blank objects, a UIManager pointing at it, and a tutorial manager, then
 * calls GotoWorkshop and runs one frame. Tests then call the workshop's public methods or send it
 * rush messages, and check prefs, timers and which UI objects are active. The constructor's
 * Kit.Reset clears all prefs and objects, so no test sees another test's purchases.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Heli = StoreUIManager.StoreHeliType;
using PPM = PlayerPreferenceManager;
using TP = TimerPreference;
using W = WorkshopUIManager;

public class WorkshopTests {

	/// <summary>
	/// Set by Scene so that tests can switch to the store afterwards.
	/// </summary>
	UIManager ui;

	public WorkshopTests() {
		Kit.Reset();
	}

	// The menu scene: the workshop opened through the UIManager, the store and the tutorial manager.
	W Scene(Heli heli, bool tutorialDone = true) {
		// The helicopter is saved before the workshop is opened, so that opening it picks up the
		// choice.
		PlayerPrefs.SetInt(PPM.SELECTED_HELICOPTER, (int)heli);
		if(tutorialDone) {
			// Marking the tutorial as done keeps MenusTutorialManager out of the purchases; only
			// the tutorial test leaves it unmarked.
			PPM.SetHasBeenThroughWorkshopTutorial();
		}
		GameObject go = Kit.Make("Workshop");
		W w = go.AddComponent<W>();
		// The play button is set before Fill so that Fill leaves it alone; Job24 expects its local
		// position to move to ExtraSlotsPosition on the extra slot tab.
		GameObject play = Kit.Make("Play", null, go);
		play.SetActive(true);
		w.PlayButton = play.AddComponent<tk2dButton>();
		play.AddComponent<PositionPlay>().ExtraSlotsPosition = new Vector3(0, -3, 0);
		Kit.Fill(w);
		// Each rocket pod gets an active "Fire Spray" child, which Job24 expects to be off on
		// every drawn weapon.
		foreach(GameObject pod in w.RocketPrefabs) {
			Kit.Make("Fire Spray", null, pod).SetActive(true);
		}
		// Each problem label ticks the timer of the matching weapon type.
		w.UpgradeProblem.gameObject.AddComponent<TimerTicker>().TimerType = TimerTicker.Type.CANNON;
		w.RocketUpgradeProblem.gameObject.AddComponent<TimerTicker>().TimerType = TimerTicker.Type.MISSLE;
		w.BombBuyProblem.gameObject.AddComponent<TimerTicker>().TimerType = TimerTicker.Type.BOMB;
		ui = Kit.Make("UI").AddComponent<UIManager>();
		ui.Workshop = w;
		Kit.Fill(ui);
		ui.gameObject.SetActive(true);
		new GameObject("Tutorial").AddComponent<MenusTutorialManager>();
		ui.GotoWorkshop();
		// One frame lets the opened workshop and the other new objects run their start-up before
		// the test acts.
		Engine.Step();
		return w;
	}

	/// <summary>
	/// Writes the loadout straight into prefs, without any purchase, so a test can set it before
	/// Scene or reset it partway through.
	/// </summary>
	static void Loadout(W.RocketType rocket, W.BombType bomb, W.ExtraSlot slot) {
		PPM.SetSelectedRocket(rocket);
		PPM.SetSelectedBomb(bomb);
		for(int i = 0; i < 4; i++) {
			PPM.SetExtraSlot((W.SlotType)i, slot);
		}
	}

	static W.ExtraSlot[] Slots() {
		return Enumerable.Range(0, 4).Select(i => PPM.GetExtraSlot((W.SlotType)i)).ToArray();
	}

	static W.ExtraSlot[] All(W.ExtraSlot slot) {
		return Enumerable.Repeat(slot, 4).ToArray();
	}

	// A rush button's cost label, as CostUpdate finds it: a "RushValue" child.
	static TextMesh RushLabel(CostUpdate.ButtonType type) {
		// CostUpdate finds its label by the child name RushValue; the child is made active before
		// the parent wakes.
		GameObject go = Kit.Make("Rush");
		go.AddComponent<CostUpdate>()._Type = type;
		GameObject label = Kit.Make("RushValue", null, go);
		label.SetActive(true);
		TextMesh text = label.AddComponent<TextMesh>();
		go.SetActive(true);
		return text;
	}

	static string Key(string format, int id, int upgrade = 0) {
		// Formats that have only one placeholder ignore the unused upgrade argument.
		return string.Format(format, id, upgrade);
	}

	static string CannonLocks(W w) {
		// A '0' stands for a lock that is shown and a '1' for one that is hidden, so "1100" means
		// that only the first two cannons have their locks hidden.
		return new string(w.CannonLocks.Select(l => l.activeSelf ? '0' : '1').ToArray());
	}

	[Fact]
	public void Job21_YellowCannonBoughtWith50GoldLeaves40AndStartsItsBuyTimer() {
		W w = Scene(Heli.LITTLEBIRD);
		PPM.AddGold(50);
		w.SelectOption(W.WorkshopOption.CANNON);
		w.SetCannon(W.CannonType.YELLOW);
		// Yellow costs 10 of the 50 gold, and its buy timer deadline falls within 2 s before now,
		// so it can already be used.
		w.BuyCannon();
		Assert.Equal(40, PPM.GetGold());
		Assert.True(PPM.IsCannonBought(W.CannonType.YELLOW));
		Assert.True(PlayerPrefs.HasKey(Key(TP.WWII_APACHE_ATTACK_CANNON_BUY_TIMER, 0)));
		Assert.InRange((TP.CannonBuy - DateTime.UtcNow).TotalSeconds, -2, 0);
		Assert.True(w.CannonupgradePanel.activeSelf);
		Assert.True(w.CannonEquipTexts[0].activeSelf);

		w.SetCannon(W.CannonType.ORANGE);
		// With too little gold, the buy asks InAppHandler for gold and leaves orange unbought and
		// the gold unchanged.
		w.BuyCannon();
		Assert.Equal(new[] { "PurchaseCurrency(10, GOLD)" }, InAppHandler.Calls);
		Assert.False(PPM.IsCannonBought(W.CannonType.ORANGE));
		Assert.Equal(40, PPM.GetGold());
	}

	[Fact]
	public void Job22_TenthStarterRocketUpgradeReachesTheCapAndShowsNoFurtherUpgrades() {
		W w = Scene(Heli.LITTLEBIRD);
		// 25 for the pack, then rushes of the 7 and 12 minute timers: ceil(7 / 2) + ceil(12 / 2)
		PPM.AddGold(25 + 4 + 6);
		PPM.AddCash(10 * 150);
		w.SelectOption(W.WorkshopOption.ROCKET);
		w.SetRocket(W.RocketType.STARTER);
		w.BuyRocket();
		Assert.Equal(10, PPM.GetGold());
		Assert.Equal(W.RocketType.STARTER, PPM.GetSelectedRocket());
		for(int i = 0; i < 8; i++) {
			w.UpgradeRocket();
		}
		// Attack starts at 75 and rises by 1.5 per level: 75 + 8 × 1.5 = 87, and after ten levels
		// 90.
		Assert.Equal(87f, PPM.GetRocketAttack(W.RocketType.STARTER));
		for(int i = 0; i < 2; i++) {
			w.UpgradeRocket();
			Assert.True(w.RocketUpgradeRushButton.activeSelf);
			w.gameObject.SendMessage("OnMissleRush");
		}
		Assert.Equal(90f, PPM.GetRocketAttack(W.RocketType.STARTER));
		// 35 gold less 25 for the pack and 4 + 6 for the rushes leaves 0, and ten upgrades at 150
		// cash use up the 1500.
		Assert.Equal(0, PPM.GetGold());
		Assert.Equal(0, PPM.GetCash());
		Assert.Equal("No Further Upgrades!", w.RocketUpgradeProblem.text);
		Assert.True(w.RocketUpgradeProblem.gameObject.activeSelf);
		Assert.False(w.RocketUpgradeButton.activeSelf);
	}

	[Fact]
	public void Job23_FirstBombFillsTheExtraSlotsAndTheLittleBirdTakesNoBombs() {
		W w = Scene(Heli.HIND);
		PPM.AddGold(60);
		w.SelectOption(W.WorkshopOption.BOMB);
		Assert.True(w.Bombs1.activeSelf);
		w.SetBomb(W.BombType.SMALL);
		// The small bomb costs all 60 gold, and as the first bomb it fills all four extra slots.
		w.BuyBomb();
		Assert.Equal(0, PPM.GetGold());
		Assert.True(PPM.IsBombBought(W.BombType.SMALL));
		Assert.Equal(All(W.ExtraSlot.BOMB), Slots());
		Assert.Equal(W.BombType.SMALL, PPM.GetSelectedBomb());
		Assert.True(w.BombEquipTexts[0].activeSelf);
		// The Hind's two extra slots
		Assert.Equal(2, w.DynamicWeapons.Count);
		Assert.All(w.DynamicWeapons, g => Assert.Equal(w.HeliParent[2], g.transform.parent));
		w.UpgradeBomb();
		Assert.Equal(1, TP.GetBombUpgradeLevel(0));

		// On the Little Bird the bomb tab shows its disabled button and draws no weapons.
		PlayerPrefs.SetInt(PPM.SELECTED_HELICOPTER, (int)Heli.LITTLEBIRD);
		w.SelectOption(W.WorkshopOption.BOMB);
		Assert.False(w.BombButton.activeSelf);
		Assert.True(w.BombButtonDisabled.activeSelf);
		Assert.Empty(w.DynamicWeapons);

		// A first bomb with a buy timer fills the slots before it can be equipped: they are drawn empty
		Loadout(W.RocketType.NONE, W.BombType.NONE, W.ExtraSlot.NONE);
		PlayerPrefs.SetInt(PPM.SELECTED_HELICOPTER, (int)Heli.HIND);
		PPM.AddGold(100);
		w.SetBomb(W.BombType.LARGE);
		w.BuyBomb();
		Assert.Equal(All(W.ExtraSlot.BOMB), Slots());
		// The large bomb waits for its buy timer, so it stays unselected and HeliView draws
		// nothing in the slots.
		Assert.Equal(W.BombType.NONE, PPM.GetSelectedBomb());
		w.HeliView();
		Assert.Empty(w.DynamicWeapons);
	}

	[Fact]
	public void Job24_BombPutInAnExtraSlotIsShownOnTheApachePylons() {
		Loadout(W.RocketType.STARTER, W.BombType.SMALL, W.ExtraSlot.ROCKET);
		W w = Scene(Heli.APACHE);
		// The Apache is helicopter index 3, so only the fourth body is shown.
		Assert.Equal(new[] { false, false, false, true }, w.Helis.Select(h => h.activeSelf));
		// Four pylons and four extra slots, all pods with their flame off
		Assert.Equal(8, w.DynamicWeapons.Count);
		Assert.All(w.DynamicWeapons, g => Assert.False(g.transform.FindChild("Fire Spray").gameObject.activeSelf));
		GameObject old = w.DynamicWeapons[0];
		// The bomb later placed in SLOT2 is expected to take this mount's position.
		w.Apache_BombExtraSlot[1].transform.position = new Vector3(1, 2, 3);

		w.SelectOption(W.WorkshopOption.EXTRA_SLOT);
		Assert.Equal(4, w.SlotObjects.Count(s => s.activeSelf));
		Assert.Equal(new Vector3(0, -3, 0), w.PlayButton.transform.localPosition);
		w.SelectSlot(W.SlotType.SLOT2);
		Assert.True(w.SlotSelected[1].activeSelf);
		Assert.True(w.RocketEquipText.activeSelf);
		w.SelectRocketBomb(W.ExtraSlot.BOMB);
		Assert.Equal(W.ExtraSlot.BOMB, PPM.GetExtraSlot(W.SlotType.SLOT2));
		Assert.True(w.BombEquipText.activeSelf);
		Assert.False(w.RocketEquipText.activeSelf);
		Assert.Equal(8, w.DynamicWeapons.Count);
		// SLOT2 switched to a bomb: the weapons are rebuilt, and the single bomb sits under the
		// Apache's parent at the moved mount.
		GameObject bomb = Assert.Single(w.DynamicWeapons, g => g.name == "BombPrefabs0(Clone)");
		Assert.Equal(new Vector3(1, 2, 3), bomb.transform.position);
		Assert.Equal(w.HeliParent[3], bomb.transform.parent);
		// Unity destroys objects at the end of the frame, so the old weapon reads as null only
		// after a step.
		Engine.Step();
		Assert.True(old == null);

		// Equip labels follow the saved rocket although it was never bought here
		w.SelectOption(W.WorkshopOption.ROCKET);
		Assert.Equal(new[] { true, false, false, false }, w.RocketEquipTexts.Select(t => t.activeSelf));
	}

	[Fact]
	public void Job25_TickerCountsDownAsMinutesSecondsAndRefreshesTheStoreOnceAtZero() {
		Scene(Heli.LITTLEBIRD);
		ui.GotoStore();
		TP.SetHeliBuyTimer(2);
		ui.Store.SelectHeli(Heli.HIND);
		TextMesh cost = RushLabel(CostUpdate.ButtonType.HELI);
		TimerTicker ticker = new GameObject("HeliTimer").AddComponent<TimerTicker>();
		TextMesh text = ticker.gameObject.AddComponent<TextMesh>();
		ticker.SetTicker(65.5f);
		Engine.Step();
		// 65.5 s shows as minutes:seconds with no zero padding: 1 minute, 5 seconds.
		Assert.Equal("1:5", text.text);
		// 45 minutes at 2 minutes a gold
		Assert.Equal("23", cost.text);

		// When the ticker reaches zero it reloads HeliBuy from the saved timer; blanking it again
		// afterwards shows that the reload happens only once.
		TP.HeliBuy = DateTime.MinValue;
		Engine.Run(66);
		Assert.Equal(TP.GetHeliBuyTimer(2), TP.HeliBuy);
		TP.HeliBuy = DateTime.MinValue;
		Engine.Step();
		Assert.Equal(DateTime.MinValue, TP.HeliBuy);
	}

	[Fact]
	public void Job26_RedCannonBoughtOnTheHindWaitsItsThirtyMinuteBuyTimer() {
		W w = Scene(Heli.HIND);
		PPM.AddGold(100);
		w.SetCannon(W.CannonType.RED);
		w.BuyCannon();
		DateTime deadline = DateTime.Parse(PlayerPrefs.GetString(Key(TP.WWII_APACHE_ATTACK_CANNON_BUY_TIMER, 2)));
		// Red on the Hind waits 30 minutes; the range allows for the seconds lost when the
		// deadline is saved.
		Assert.InRange((deadline - DateTime.UtcNow).TotalSeconds, 1798, 1800);
		Assert.False(TP.CanUseCannon(2));
		// The selected cannon stays yellow until red's timer ends, and only the rush button is
		// offered.
		Assert.Equal(W.CannonType.YELLOW, PPM.GetSelectedCannon());
		Assert.True(w.UpgradeProblem.gameObject.activeSelf);
		Assert.True(w.CannonUpgradeRushButton.activeSelf);
		Assert.False(w.CannonUpgradeButton.activeSelf);
	}

	[Fact]
	public void Job27_StoreSelectHeliPreviewsTheHindThroughTheHiddenWorkshop() {
		Loadout(W.RocketType.STARTER, W.BombType.NONE, W.ExtraSlot.ROCKET);
		W w = Scene(Heli.LITTLEBIRD);
		ui.GotoStore();
		// The workshop is hidden once the store opens, yet SelectHeli still rebuilds its weapons
		// for the Hind.
		Assert.False(w.gameObject.activeSelf);
		string deadline = DateTime.UtcNow.AddMinutes(45).ToString();
		PlayerPrefs.SetString(Key(TP.WWII_APACHE_ATTACK_HELI_BUY_TIMER, 2), deadline);
		ui.Store.SelectHeli(Heli.HIND);
		Assert.Equal(Heli.HIND, ui.Store.SelectedHeli);
		Assert.Equal(DateTime.Parse(deadline), TP.HeliBuy);
		// Four pylons and two extra slots
		Assert.Equal(6, w.DynamicWeapons.Count);
		Assert.All(w.DynamicWeapons, g => Assert.Equal(w.HeliParent[2], g.transform.parent));
	}

	[Fact]
	public void TimerDeadlineEqualToNowIsExpiredForEveryItemAndUpgradeIdsFromTenAlwaysPass() {
		// ToString drops fractions of a second, so "now" is saved at or just before the real time
		// and counts as expired.
		string now = DateTime.UtcNow.ToString();
		string later = DateTime.UtcNow.AddMinutes(1).ToString();
		string[] keys = {
			Key(TP.WWII_APACHE_ATTACK_HELI_BUY_TIMER, 3), Key(TP.WWII_APACHE_ATTACK_MISSLE_BUY_TIMER, 3),
			Key(TP.WWII_APACHE_ATTACK_BOMB_BUY_TIMER, 3), Key(TP.WWII_APACHE_ATTACK_CANNON_BUY_TIMER, 3),
			Key(TP.WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER, 3, 9), Key(TP.WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER, 3, 9)
		};
		Func<bool>[] canUse = {
			() => TP.CanUseHeli(3), () => TP.CanUseMissle(3), () => TP.CanUseBomb(3), () => TP.CanUseCannon(3),
			() => TP.CanUseMissleUpgrade(3, 9), () => TP.CanUseCannonUpgrade(3, 9)
		};
		for(int i = 0; i < keys.Length; i++) {
			PlayerPrefs.SetString(keys[i], now);
			Assert.True(canUse[i](), keys[i]);
			PlayerPrefs.SetString(keys[i], later);
			Assert.False(canUse[i](), keys[i]);
		}
		// Upgrade ids 10 and above pass even with a deadline one minute ahead.
		foreach(int id in new[] { 10, 12 }) {
			PlayerPrefs.SetString(Key(TP.WWII_APACHE_ATTACK_MISSLE_UPGRADE_TIMER, 3, id), later);
			PlayerPrefs.SetString(Key(TP.WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER, 3, id), later);
			Assert.True(TP.CanUseMissleUpgrade(3, id));
			Assert.True(TP.CanUseCannonUpgrade(3, id));
		}
	}

	[Fact]
	public void DeferredCannonUpgradeIsAppliedOnceWhenItsTimerRunsOutOrIsRushed() {
		W w = Scene(Heli.LITTLEBIRD);
		PPM.SetCannonBought(W.CannonType.YELLOW);
		PlayerPrefs.SetInt(Key(PPM.CANNON_UPGRADES, 0), 8);
		PlayerPrefs.SetInt(Key(TP.WWII_APACHE_ATTACK_CANNON_UPGRADE_ID, 0), 8);
		// Cash for two upgrades at 30 each.
		PPM.AddCash(2 * 30);
		// ceil(10 minutes / 2)
		PPM.AddGold(5);
		w.SetCannon(W.CannonType.YELLOW);

		// Level 8 waits 5 minutes: the next attack is kept pending
		w.Upgradecannon();
		Assert.Equal(42f, PPM.GetCannonAttack(W.CannonType.YELLOW));
		Assert.Equal(43.5f, TP.GetCannonPendingAttack(0));
		Assert.Equal(30, PPM.GetCash());
		Assert.True(w.CannonUpgradeRushButton.activeSelf);
		// The timer is set to now, so the ticker applies the pending attack within the 305
		// one-second frames.
		PlayerPrefs.SetString(Key(TP.WWII_APACHE_ATTACK_CANNON_UPGRADE_TIMER, 0, 8), DateTime.UtcNow.ToString());
		Engine.Run(305, 1f);
		Assert.Equal(43.5f, PPM.GetCannonAttack(W.CannonType.YELLOW));
		Assert.Equal(0f, TP.GetCannonPendingAttack(0));
		Assert.Equal(9, TP.GetCannonUpgradeLevel(0));
		Assert.True(w.CannonUpgradeButton.activeSelf);
		// Selecting the cannon again does not apply the pending attack a second time.
		w.SetCannon(W.CannonType.YELLOW);
		Assert.Equal(43.5f, PPM.GetCannonAttack(W.CannonType.YELLOW));

		// Level 9 waits 10 minutes, rushed for 5 gold
		w.Upgradecannon();
		Assert.Equal(45f, TP.GetCannonPendingAttack(0));
		w.gameObject.SendMessage("OnCannonRush");
		Assert.Equal(0, PPM.GetGold());
		Assert.Equal(45f, PPM.GetCannonAttack(W.CannonType.YELLOW));
		Assert.Equal("No Further Upgrades!", w.UpgradeProblem.text);
		w.SetCannon(W.CannonType.YELLOW);
		Assert.Equal(45f, PPM.GetCannonAttack(W.CannonType.YELLOW));
		// The rush applies the last level, reaching the cap of 10.
		Assert.Equal(10, TP.GetCannonUpgradeLevel(0));
	}

	[Fact]
	public void RushCostsOneGoldPerTwoMinutesRoundedUpAndNeedsThatGold() {
		W w = Scene(Heli.HIND);
		// 374 gold: 330 for red, advanced and large, 15 for each of the first two rushes, and 14
		// left over, one short of the bomb rush.
		PPM.AddGold(100 + 130 + 100 + 15 + 15 + 14);
		w.SetCannon(W.CannonType.RED);
		w.BuyCannon();
		w.SetRocket(W.RocketType.ADVANCED);
		w.BuyRocket();
		w.SetBomb(W.BombType.LARGE);
		w.BuyBomb();
		TextMesh cannon = RushLabel(CostUpdate.ButtonType.CANNON);
		TextMesh rocket = RushLabel(CostUpdate.ButtonType.MISSLE);
		TextMesh bomb = RushLabel(CostUpdate.ButtonType.BOMB);
		Engine.Step();
		// Each waits 30 minutes
		Assert.Equal(new[] { "15", "15", "15" }, new[] { cannon.text, rocket.text, bomb.text });

		w.gameObject.SendMessage("OnCannonRush");
		w.gameObject.SendMessage("OnMissleRush");
		Assert.Equal(14, PPM.GetGold());
		Assert.True(TP.CanUseCannon(2));
		Assert.True(TP.CanUseMissle(2));
		Assert.True(w.CannonUpgradeButton.activeSelf);
		Assert.True(w.RocketUpgradeButton.activeSelf);

		w.gameObject.SendMessage("OnBombRush");
		// A rush with 14 of the 15 gold needed changes nothing and keeps the rush button up.
		Assert.Equal(14, PPM.GetGold());
		Assert.False(TP.CanUseBomb(2));
		Assert.True(w.BombBuyRushButton.activeSelf);
		PPM.AddGold(1);
		w.gameObject.SendMessage("OnBombRush");
		Assert.Equal(0, PPM.GetGold());
		Assert.True(TP.CanUseBomb(2));
		Assert.True(w.BombBuyButton.activeSelf);
	}

	[Fact]
	public void CannonLocksFollowTheHelicopter() {
		W w = Scene(Heli.LITTLEBIRD);
		string[] expected = { "1100", "1100", "1110", "1111" };
		for(int heli = 0; heli < 4; heli++) {
			PlayerPrefs.SetInt(PPM.SELECTED_HELICOPTER, heli);
			w.ResolveCannons();
			Assert.Equal(expected[heli], CannonLocks(w));
			// The locks are flipped by hand so the check shows that opening the cannon tab works
			// them out again.
			foreach(GameObject l in w.CannonLocks) {
				l.SetActive(!l.activeSelf);
			}
			w.SelectOption(W.WorkshopOption.CANNON);
			Assert.Equal(expected[heli], CannonLocks(w));
		}
		PlayerPrefs.SetInt(PPM.SELECTED_HELICOPTER, (int)Heli.KAWASAKI);
		w.SetCannon(W.CannonType.RED);
		// A helicopter with no access gets a buy problem text naming the helicopters it needs, and
		// no buy button.
		Assert.Equal("Requires APACHE/HIND", w.BuyProblem.text);
		Assert.False(w.CannonBuyButton.activeSelf);
		PlayerPrefs.SetInt(PPM.SELECTED_HELICOPTER, (int)Heli.HIND);
		w.SetCannon(W.CannonType.BLUE);
		Assert.Equal("Requires APACHE", w.BuyProblem.text);
	}

	[Fact]
	public void FirstBombOrRocketBoughtFillsEveryExtraSlotAndLaterBuysKeepThem() {
		W w = Scene(Heli.KAWASAKI);
		// With no gold the bomb buy fails, so the slots stay empty, and a slot cannot be set to
		// rockets while none are bought.
		w.SetBomb(W.BombType.SMALL);
		w.BuyBomb();
		Assert.Equal(All(W.ExtraSlot.NONE), Slots());
		w.SelectSlot(W.SlotType.SLOT1);
		w.SelectRocketBomb(W.ExtraSlot.ROCKET);
		Assert.Equal(All(W.ExtraSlot.NONE), Slots());

		PPM.AddGold(60 + 75);
		w.BuyBomb();
		// The first bomb bought fills every slot with bombs; the rocket bought after it keeps
		// them.
		Assert.Equal(All(W.ExtraSlot.BOMB), Slots());
		w.SetRocket(W.RocketType.INTERMEDIATE);
		w.BuyRocket();
		Assert.Equal(All(W.ExtraSlot.BOMB), Slots());

		Loadout(W.RocketType.NONE, W.BombType.NONE, W.ExtraSlot.NONE);
		PPM.AddGold(75 + 90);
		// After the loadout is cleared, the rocket bought first takes every slot, and the bomb
		// bought after it keeps them.
		w.BuyRocket();
		Assert.Equal(All(W.ExtraSlot.ROCKET), Slots());
		w.SetBomb(W.BombType.MEDIUM);
		w.BuyBomb();
		Assert.Equal(All(W.ExtraSlot.ROCKET), Slots());
	}

	[Fact]
	public void TutorialGivesTheStarterPackFreeAndEndsAfterItsUpgrade() {
		W w = Scene(Heli.LITTLEBIRD, false);
		MenusTutorialManager tutorial = UnityEngine.Object.FindObjectOfType<MenusTutorialManager>();
		w.SelectOption(W.WorkshopOption.ROCKET);
		Assert.Equal(MenusTutorialManager.TutorialStep.STARTER_PACK, tutorial.CurrentStep);
		w.SetRocket(W.RocketType.STARTER);
		// The first selection and then the repeated one move the tutorial from STARTER_PACK to
		// GOLD_INCREMENT and grant 25 gold.
		w.SetRocket(W.RocketType.STARTER);
		Assert.Equal(MenusTutorialManager.TutorialStep.GOLD_INCREMENT, tutorial.CurrentStep);
		Assert.Equal(25, PPM.GetGold());

		w.BuyRocket();
		// The starter pack is free during the tutorial, so the 25 gold is kept.
		Assert.Equal(25, PPM.GetGold());
		Assert.True(PPM.IsRocketBought(W.RocketType.STARTER));
		Assert.Equal(W.RocketType.STARTER, PPM.GetSelectedRocket());
		Assert.Equal(MenusTutorialManager.TutorialStep.UPGRADE_STARTER_PACK, tutorial.CurrentStep);
		Assert.False(PPM.GetHasBeenThroughWorkshopTutorial());

		PPM.AddCash(150);
		w.UpgradeRocket();
		// One upgrade from 75 gives 76.5 and marks the workshop tutorial as done.
		Assert.Equal(76.5f, PPM.GetRocketAttack(W.RocketType.STARTER));
		Assert.Equal(MenusTutorialManager.TutorialStep.LEVEL_ONE_SELECTION, tutorial.CurrentStep);
		Assert.True(PPM.GetHasBeenThroughWorkshopTutorial());
	}
}
