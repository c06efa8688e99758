/*
 * Runs the game's HUD, helicopter controllers, camera rigs, intro cinematics and day-night cycle
 * in a simulated engine, with time moved forward by Engine.Step and Engine.Run. xUnit builds a new
 * instance for every test, so the constructor's Kit.Reset runs before each one. Builders such as
 * Hud and Cine create the objects, set their fields, then switch them on together with On. Each
 * test then steps time in measured slices and checks timings, colours, positions and saved
 * preferences at each boundary. Log captures what the game prints to the console so a test can
 * assert on it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HudFlightTests {

	/// <summary>
	/// Runs before every test, because xUnit constructs the class once per test. Asserts such as
	/// gold equal to 12 or a play count of 1 assume that no earlier test's totals carry over.
	/// </summary>
	public HudFlightTests() {
		Kit.Reset();
	}

	const Constant.Player_Secondary_Weapon_Type Bomb = Constant.Player_Secondary_Weapon_Type.Bomb;

	/// <summary>
	/// Parents the new object so its local transform is relative to parent, as with Target under
	/// the rotated Holder.
	/// </summary>
	static GameObject Kid(string name, GameObject parent) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Switches the objects on in the order given, after the builders have set their fields.
	/// </summary>
	static void On(params GameObject[] objects) {
		foreach(GameObject g in objects) {
			g.SetActive(true);
		}
	}

	/// <summary>
	/// Compares by distance rather than component by component, so the whole error vector must stay
	/// under the tolerance, 0.01 by default.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		Assert.True((expected - actual).magnitude < tolerance, expected + " != " + actual);
	}

	/// <summary>
	/// DeltaAngle wraps the difference, so an expected -45 matches a reported 315.
	/// </summary>
	static void Angle(float expected, float actual) {
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(expected, actual)) < 0.01f, expected + " != " + actual);
	}

	/// <summary>
	/// Checks each local Euler component separately through the wrapping Angle comparison.
	/// </summary>
	static void Euler(Vector3 expected, Transform t) {
		Angle(expected.x, t.localEulerAngles.x);
		Angle(expected.y, t.localEulerAngles.y);
		Angle(expected.z, t.localEulerAngles.z);
	}

	/// <summary>
	/// Console.Out is restored in finally, so a failing assert inside run cannot leave output
	/// redirected. The captured text is also echoed to the real console, so it still appears in the
	/// test output, and it is returned after the restore.
	/// </summary>
	static string Log(Action run) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			run();
		} finally {
			Console.SetOut(console);
			console.Write(log);
		}
		return log.ToString();
	}

	/// <summary>
	/// Gives one True/False per bar in index order (green, yellow, red as the tests read them), so
	/// "False True False" means only yellow shows.
	/// </summary>
	static string Bars(HUDHandler hud) {
		return string.Join(" ", hud.healthBars.Select(b => b.activeSelf));
	}

	/// <summary>
	/// Builds tagged dots whose z rotation is the given angle. The ammo tests expect dots to light
	/// by ascending angle, so callers pass angles out of order to prove that array order is not
	/// used.
	/// </summary>
	static GameObject[] Dots(params float[] angles) {
		return angles.Select(a => {
			GameObject g = new GameObject("Dot");
			g.tag = "AmmoDot";
			g.transform.localEulerAngles = new Vector3(0, 0, a);
			return g;
		}).ToArray();
	}

	// Level HUD over a player heli (0 LittleBird, 1 Kawasaki: 1000 / 2000 health) and one enemy copter per kill gold value.
	static HUDHandler Hud(int heli, params int[] gold) {
		// Chosen before anything is switched on, so the player heli starts as the selected model.
		PlayerPrefs.SetInt(PlayerPreferenceManager.SELECTED_HELICOPTER, heli);
		GameObject cam = Kit.Make("Cam", "MainCamera");
		cam.AddComponent<Camera>();
		GameObject radar = Kit.Fill(Kit.Make("Radar").AddComponent<Copter3DHUDHandler>()).gameObject;
		GameObject rig = Kit.Make("Rig");
		// The bomb test expects a dropped bomb to face yaw 30, which matches this rig's rotation.
		rig.transform.rotation = Quaternion.Euler(0, 30, 0);
		rig.AddComponent<NewCameraController>().AmosArray = new[] { rig.transform, rig.transform, rig.transform };
		GameObject p = Kit.Make("Heli", "Player");
		p.AddComponent<Rigidbody>();
		Kit.Fill(p.AddComponent<NewHelicopterController>()).target = null;
		HealthController ph = p.AddComponent<HealthController>();
		ph.explosionParticle = Kit.Make("Boom");
		PlayerEntity pe = p.AddComponent<PlayerEntity>();
		pe.bomb = Kit.Make("Bomb");
		pe.bomb.AddComponent<RocketScript>();
		GameObject u = Kit.Make("UI");
		UIManager ui = u.AddComponent<UIManager>();
		ui.FailComplete = Kit.Make("Result").AddComponent<FailCompleteUIManager>();
		GameObject h = Kit.Make("HUD");
		HUDHandler hud = h.AddComponent<HUDHandler>();
		hud.player = ph;
		hud._UIManager = ui;
		Kit.Fill(hud, 3);
		// Each of the three bars the tests read gets a sprite component.
		foreach(GameObject b in hud.healthBars) {
			b.AddComponent<tk2dSprite>();
		}
		// Player is a non-public instance field, so it is set through reflection.
		typeof(HUDHandler).GetField("Player", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hud, pe);
		// Creates one enemy per gold value. With gold 5 and 7, Job08 expects 5 + 7 = 12 gold after
		// both die.
		foreach(int g in gold) {
			GameObject e = Kit.Make("Copter", "Enemy");
			Kid("AIController", e).AddComponent<AIController>();
			HealthController eh = e.AddComponent<HealthController>();
			eh.enemyType = HealthController.EnemyType.HELICOPTER;
			eh.explosionParticle = ph.explosionParticle;
			eh.toBlackenOnDeath = new Renderer[0];
			eh.killGoldValue = g;
			// Each enemy is switched on as soon as it is built, before On switches on the rest of
			// the scene.
			e.SetActive(true);
		}
		On(cam, radar, rig, p, u, h);
		// Lets startup run for 0.1 s before the test acts.
		Engine.Run(0.1f);
		return hud;
	}

	[Fact]
	public void Job07_HealthBarsScaleGreenYellowThenBlinkingRed() {
		HUDHandler hud = Hud(0);
		// At full health only the green bar shows, and no bomb UI appears because no bombs were
		// bought.
		Assert.Equal("True False False", Bars(hud));
		Assert.False(hud.BombUI.activeSelf);
		// 1000 - 300 leaves 700, a fraction of 0.7. That is below 0.8, so yellow shows, and its x
		// scale becomes 0.7.
		hud.player.getHitWithDamage(300);
		Engine.Step();
		Assert.Equal(0.7f, hud.healthBars[1].transform.localScale.x, 3);
		Assert.Equal("False True False", Bars(hud));
		// Another 550 leaves 150, a fraction of 0.15, which is red territory. The red bar blinks:
		// off at 0.48 s, on at 0.58 s, off again at 1.08 s. Its scale is 0.15.
		hud.player.getHitWithDamage(550);
		Engine.Run(0.48f);
		Assert.Equal("False False False", Bars(hud));
		Engine.Run(0.1f);
		Assert.Equal("False False True", Bars(hud));
		Engine.Run(0.5f);
		Assert.Equal("False False False", Bars(hud));
		Assert.Equal(0.15f, hud.healthBars[2].transform.localScale.x, 3);
	}

	[Fact]
	public void HealthColoursGreenFrom08YellowAbove02() {
		HUDHandler hud = Hud(0);
		// Boundary cases: 800 of 1000 is still green, 799.9 and 200.1 are yellow. At exactly 200
		// the red state begins with its bar dark, so no bar shows after one step.
		foreach(var c in new[] { (800f, "True False False"), (799.9f, "False True False"), (200.1f, "False True False"), (200f, "False False False") }) {
			hud.player.health = c.Item1;
			Engine.Step();
			Assert.Equal(c.Item2, Bars(hud));
		}
	}

	[Fact]
	public void Job08_AllEnemiesKilledPausesAfter3sAndPaysRewards() {
		HUDHandler hud = Hud(0, 5, 7);
		GameObject result = hud._UIManager.FailComplete.gameObject;
		string log = Log(() => {
			// 100 damage is enough to kill each enemy.
			foreach(GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) {
				e.GetComponent<HealthController>().getHitWithDamage(100);
			}
			// deaths land 0.2 s after the hits, the screen 3 s later
			Engine.Run(3.1f);
			// At 3.1 s the screen is still hidden, because deaths at 0.2 s plus the 3 s wait give
			// 3.2 s.
			Assert.False(result.activeSelf);
			Engine.Run(0.2f);
		});
		// The completion screen pauses time, hides the radar, adds up the kill gold, adds cash and
		// counts one play.
		Assert.Equal(0, Time.timeScale);
		Assert.True(result.activeSelf);
		Assert.False(UnityEngine.Object.FindObjectOfType<Copter3DHUDHandler>().radar.activeSelf);
		Assert.Contains("Mission result LEVEL_COMPLETED", log);
		Assert.Equal(12, PlayerPreferenceManager.GetGold());
		Assert.Equal(1400, PlayerPreferenceManager.GetCash());
		Assert.Equal(1, PreferenceManager.NumberOfTimesGameIsPlayed);
	}

	[Fact]
	public void Job08_PlayerDeathSinksHeliAndShowsMissileDestroyed() {
		HUDHandler hud = Hud(0);
		string log = Log(() => {
			// 1000 damage equals the LittleBird's full health.
			hud.player.getHitWithDamage(1000);
			Engine.Run(3.3f);
		});
		// After death the flight controller is off and the heli has sunk below y -0.1.
		Assert.False(hud.player.GetComponent<NewHelicopterController>().enabled);
		Assert.True(hud.player.transform.position.y < -0.1f);
		Assert.True(hud._UIManager.FailComplete.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Mission result MISSILE_DESTROYED", log);
	}

	[Fact]
	public void WinStartsOnlyOnceKillsReachTheTotal() {
		// Two enemies worth no gold, so only the kill count matters here.
		HUDHandler hud = Hud(0, 0, 0);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		enemies[0].GetComponent<HealthController>().getHitWithDamage(100);
		// With 1 of 2 killed, even 4 s passes with no result screen and time still running.
		Engine.Run(4);
		Assert.Equal(2, Scorecard.GetInstance().TotalEnemies);
		Assert.Equal(1, Scorecard.GetInstance().EnemiesKilled);
		Assert.False(hud._UIManager.FailComplete.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		enemies[1].GetComponent<HealthController>().getHitWithDamage(100);
		// 3.3 s covers the 0.2 s death delay plus the 3 s wait after the last kill.
		Engine.Run(3.3f);
		Assert.True(hud._UIManager.FailComplete.gameObject.activeSelf);
	}

	[Fact]
	public void Job09_AmmoDotsLightInAngleOrderAndReloadTextFlashes() {
		GameObject[] dots = Dots(270, 90, 0, 180);
		HUDHandler hud = Hud(0);
		// Half of four dots is two, and the lowest angles 0 and 90 light, which sit at indexes 2
		// and 1.
		hud.SetAmmo(0.5f);
		Assert.Equal(new[] { false, true, true, false }, dots.Select(d => d.activeSelf));
		GameObject text = hud.ReloadText.gameObject;
		// Reload text flashes: on at once, off by 0.52 s, on again by 1.02 s. After StopReload it
		// is off within 1.2 s.
		hud.Reload();
		Assert.True(text.activeSelf);
		Engine.Run(0.52f);
		Assert.False(text.activeSelf);
		Engine.Run(0.5f);
		Assert.True(text.activeSelf);
		hud.StopReload();
		Engine.Run(1.2f);
		Assert.False(text.activeSelf);
	}

	[Fact]
	public void AmmoDotsNoneAtZeroFourOfTenAt035AllAtOne() {
		// Angles run from 342 at index 0 down to 18 at index 9 in steps of 36, so ascending angle
		// is descending index.
		GameObject[] dots = Dots(Enumerable.Range(0, 10).Select(i => 342f - 36 * i).ToArray());
		HUDHandler hud = Hud(0);
		hud.SetAmmo(0);
		Assert.DoesNotContain(dots, d => d.activeSelf);
		// 0.35 of 10 is 3.5 dots, shown as 4: the four lowest angles, 18, 54, 90 and 126, at
		// indexes 9 to 6.
		hud.SetAmmo(0.35f);
		Assert.Equal(new[] { 6, 7, 8, 9 }, Enumerable.Range(0, 10).Where(i => dots[i].activeSelf));
		hud.SetAmmo(1);
		Assert.All(dots, d => Assert.True(d.activeSelf));
	}

	[Fact]
	public void Job09_BombButtonFiresBombBelowPlayerAndPickUpsAdd() {
		PreferenceManager.SetWeaponBought(Bomb, 2);
		HUDHandler hud = Hud(1);
		Assert.True(hud.BombUI.activeSelf);
		Assert.Equal("2", hud.bombCount.text);
		// From y 10 the bomb appears 2 units below the player at (0, 8, 0).
		hud.player.transform.position = new Vector3(0, 10, 0);
		hud.gameObject.SendMessage("onBombPressed");
		Transform bomb = GameObject.Find("Bomb(Clone)").transform;
		Near(new Vector3(0, 8, 0), bomb.position);
		Angle(30, bomb.eulerAngles.y);
		Assert.Equal("1", hud.bombCount.text);
		// The bomb pickup restores the shown count and the saved bought count to 2. The shield
		// pickup sets the shield count to 1 and starts a tween on the shield UI.
		hud.PickUpBomb();
		hud.PickUpShield();
		Assert.Equal("2", hud.bombCount.text);
		Assert.Equal(2, PreferenceManager.GetWeaponBought(Bomb));
		Assert.Equal("1", hud.sheildCount.text);
		Assert.Equal(1, Constant.SHEILD_INVETORY_COUNT);
		Assert.NotNull(hud.SheildUI.GetComponent<iTween>());
	}

	[Fact]
	public void BombButtonInTutorialOnlyAtUseBombStepAndNotConsumed() {
		PreferenceManager.SetWeaponBought(Bomb, 1);
		HUDHandler hud = Hud(1);
		// Tutorial mode is turned on after the HUD is built. At the coin-bomb step a bomb press
		// fires nothing. At the bomb step it fires one rocket, keeps the bought count at 1 and
		// moves the tutorial on to USE_COINBOMB.
		Constant.IS_TUTORIAL_ACTIVE = true;
		hud.tutorialHandler.currentStep = GameData.TutorialStep.USE_COINBOMB;
		hud.onBombPressed();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<RocketScript>());
		hud.tutorialHandler.currentStep = GameData.TutorialStep.USE_BOMB;
		hud.onBombPressed();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<RocketScript>());
		Assert.Equal(1, PreferenceManager.GetWeaponBought(Bomb));
		Assert.Equal(GameData.TutorialStep.USE_COINBOMB, hud.tutorialHandler.currentStep);
	}

	/// <summary>
	/// The sprite lets a coin conversion change the bullet's sprite name. isPlayerBullet separates
	/// the player's shots from enemy shots.
	/// </summary>
	static PlayerBullet Bullet(float x, bool players) {
		GameObject g = new GameObject("Bullet");
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<tk2dSprite>();
		PlayerBullet b = g.AddComponent<PlayerBullet>();
		b.isPlayerBullet = players;
		return b;
	}

	[Fact]
	public void Job09_CoinBombTurnsEnemyBulletsIntoCoinsThatPayGold() {
		PreferenceManager.SetWeaponBought(Constant.Player_Secondary_Weapon_Type.CoinBomb, 1);
		// The enemy bullet starts at x 4 and the player's bullet at x -4.
		PlayerBullet enemy = Bullet(4, false), own = Bullet(-4, true);
		HUDHandler hud = Hud(0);
		// Only the enemy bullet becomes a coin, and the single coin bomb is used up.
		hud.gameObject.SendMessage("onConvertToCoinsPressed");
		Assert.Equal("coin", enemy.GetComponent<tk2dSprite>().spriteName);
		Assert.True(enemy.isCoin);
		Assert.False(own.isCoin);
		Assert.Equal("0", hud.coinBombCount.text);
		// 4 units at speed 8
		Engine.Run(0.6f);
		// The coin vanishes when it arrives and pays one gold, while the player's own bullet
		// stays.
		Assert.False(enemy.gameObject.activeSelf);
		Assert.True(own.gameObject.activeSelf);
		Assert.Equal(1, PlayerPreferenceManager.GetGold());
	}

	[Fact]
	public void Job11_HeliTrailsTargetParentWithDampedYawHeightAndBank() {
		// The holder's 90 degree yaw turns the target's local z 10 into world (10, 0, 0), which
		// opens a 90 degree yaw gap for the heli to close.
		GameObject holder = Kit.Make("Holder");
		holder.transform.rotation = Quaternion.Euler(0, 90, 0);
		Transform target = Kid("Target", holder).transform;
		target.localPosition = new Vector3(0, 0, 10);
		GameObject h = Kit.Make("Heli");
		NewHelicopterController c = h.AddComponent<NewHelicopterController>();
		c.target = target;
		c.height = 2;
		Kit.Fill(c);
		On(holder, h);
		Engine.Step();
		// LerpAngle(0, 90, 3 * 0.02), Lerp(0, 2, 2 * 0.02), roll minus half the 90 degree gap
		Angle(5.4f, h.transform.eulerAngles.y);
		Assert.Equal(0.08f, h.transform.position.y, 4);
		Euler(new Vector3(0, 0, -45), c.helicopterBody);
		Euler(new Vector3(0, 0, 55), c.helicopterMainRotor);
		Euler(new Vector3(55, 0, 0), c.helicopterRearRotor);
		// After 5 s the yaw reaches 90 and the height reaches 2. The heli stops one unit short of
		// the target at x 9, and the bank falls back to zero as the yaw gap closes.
		Engine.Run(5);
		Angle(90, h.transform.eulerAngles.y);
		Near(new Vector3(9, 2, 0), h.transform.position);
		Euler(Vector3.zero, c.helicopterBody);
	}

	[Fact]
	public void Job12_TiltSteersHeliAndChaseCameraFollows() {
		Input.acceleration = new Vector3(0, 0.3f, 0);
		GameObject h = Kit.Make("Heli");
		HelicopterController c = h.AddComponent<HelicopterController>();
		SmoothFollow cam = Kit.Make("Cam").AddComponent<SmoothFollow>();
		cam.target = h.transform;
		cam.distance = 10;
		cam.height = 5;
		c.followingCamera = cam;
		Kit.Fill(c);
		On(h, cam.gameObject);
		// One translate call at the starting tilt moves the heli a small step forward and slightly
		// up.
		c.translateHelicopter(1);
		Near(new Vector3(0, 0.0002f, 0.004f), h.transform.position, 1e-5f);
		Engine.Step();
		// The new y tilt of 1.3 is 1.0 above the starting 0.3, and the x tilt is 1.
		Input.acceleration = new Vector3(1, 1.3f, 0);
		Engine.Step();
		// a tenth of the tilt: body (10, 20, -50) x 0.1, yaw 6 x 0.1, pitch 30 x 0.1
		Euler(new Vector3(1, 2, -5), c.helicopterMainBody.transform);
		Euler(new Vector3(3, 0.6f, 0), h.transform);
		Assert.Equal(8f, cam.height, 3);
		// After 5 s the body settles at (5, 10, -25) and the nose at 15 degrees, the camera rises
		// from 5 to 20, and it looks straight at the heli.
		Engine.Run(5);
		Euler(new Vector3(5, 10, -25), c.helicopterMainBody.transform);
		Angle(15, h.transform.localEulerAngles.x);
		Assert.Equal(20f, cam.height, 3);
		Assert.Equal(20f, cam.transform.position.y, 1);
		Assert.True(Vector3.Dot(cam.transform.forward, (h.transform.position - cam.transform.position).normalized) > 0.999f);
		// Recalibrating at the current tilt makes it the new neutral, so within 3 s the camera
		// height returns to 5 and the pitch and body to zero.
		Input.acceleration = new Vector3(0, 1.3f, 0);
		c.recalibrate();
		Engine.Run(3);
		Assert.Equal(5f, cam.height, 3);
		Angle(0, h.transform.localEulerAngles.x);
		Euler(Vector3.zero, c.helicopterMainBody.transform);
	}

	static GameObject Button<T>(string name) where T : Component {
		GameObject g = new GameObject(name);
		g.AddComponent<T>();
		return g;
	}

	[Fact]
	public void Job13_CameraButtonsMoveRecalibrateAndReset() {
		bool menu = false;
		Engine.RegisterScene("Menu", () => menu = true);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		GameObject holder = new GameObject("Holder");
		holder.tag = "CameraHolder";
		holder.AddComponent<NewCameraController>();
		GameObject up = Button<TempEventListner>("UpBTN"), down = Button<TempEventListner>("DownBTN");
		GameObject calibrate = Button<evenList>("CalibrateBTN"), reset = Button<evenList>("ResetBTN");
		// This first step, at x tilt 0.5, sets the neutral that later yaw is measured from.
		Engine.Step();
		up.SendMessage("OnPress", true);
		// 0.1 s is five 0.02 s frames, and with the two listeners that is 5 x 2 x 0.1 = 1 unit.
		Engine.Run(0.1f);
		up.SendMessage("OnPress", false);
		// both listeners move the holder, 0.1 each a frame
		Assert.Equal(1f, holder.transform.position.z, 3);
		down.SendMessage("OnPress", true);
		// Released before the second step, so only one frame of down moves the holder: 1 - 2 x 0.1
		// = 0.8.
		Engine.Step();
		down.SendMessage("OnPress", false);
		Engine.Step();
		Assert.Equal(0.8f, holder.transform.position.z, 3);
		Input.acceleration = new Vector3(1, 0, 0);
		// (1 - 0.5) x 30 x 0.02 a frame
		Engine.Run(0.1f);
		// 0.3 degrees a frame for five frames gives 1.5.
		Angle(1.5f, holder.transform.eulerAngles.y);
		// Calibrating at tilt x 1 makes it neutral, so the yaw stays at 1.5 through the next 0.1
		// s.
		calibrate.SendMessage("OnClick");
		Engine.Run(0.1f);
		Angle(1.5f, holder.transform.eulerAngles.y);
		reset.SendMessage("OnClick");
		Assert.True(menu);
		Assert.Equal("Menu", Engine.LoadedScene);
		// Unity's overloaded == reports a destroyed object as null, so this shows the scene load
		// destroyed the holder.
		Assert.True(holder == null);
	}

	[Fact]
	public void Job14_ZoomTogglesAndShakesDoNotOverlap() {
		GameObject fx = Kit.Make("Effects");
		CameraEffects e = Kit.Fill(fx.AddComponent<CameraEffects>());
		Camera cam = e.myCamera.AddComponent<Camera>();
		e.zoomPoint.transform.localPosition = new Vector3(0, 0, 5);
		On(fx);
		Engine.Step();
		// The first toggle zooms in to a 30 degree view at the zoom point (0, 0, 5). The second
		// returns to 60 degrees at the origin.
		e.changeZoom();
		Engine.Run(1.1f);
		Assert.Equal(30f, cam.fieldOfView);
		Near(new Vector3(0, 0, 5), e.myCamera.transform.localPosition);
		e.changeZoom();
		Engine.Run(1.1f);
		Assert.Equal(60f, cam.fieldOfView);
		Near(Vector3.zero, e.myCamera.transform.localPosition);
		// The fire and hit shakes each add a tween on the effects object. Both finish by 0.6 s
		// with the object back at the origin.
		e.fireShakeCamera();
		e.hitShakeCamera();
		Assert.Equal(2, fx.GetComponents<iTween>().Length);
		Engine.Run(0.6f);
		Assert.Empty(fx.GetComponents<iTween>());
		Near(Vector3.zero, fx.transform.localPosition, 1e-4f);
		// A hit shake on its own still shows two tweens at 0.6 s, and none at 0.9 s.
		e.hitShakeCamera();
		Engine.Run(0.6f);
		Assert.Equal(2, fx.GetComponents<iTween>().Length);
		Engine.Run(0.3f);
		Assert.Empty(fx.GetComponents<iTween>());
	}

	/// <summary>
	/// A building-type target with no renderers to blacken. The intro's rockets must bring its
	/// health to zero or below.
	/// </summary>
	static HealthController Building() {
		HealthController h = new GameObject("Building").AddComponent<HealthController>();
		h.enemyType = HealthController.EnemyType.BUILDING;
		h.explosionParticle = Kit.Make("Boom");
		h.toBlackenOnDeath = new Renderer[0];
		return h;
	}

	static Cinematics Cine() {
		Kit.Make("Cam", "MainCamera").AddComponent<Camera>().gameObject.SetActive(true);
		new GameObject("Sound").AddComponent<SoundManagerScript>().sounds = new[] { new GameObject("S").AddComponent<AudioSource>() };
		// The pooled missile prefab's ConstantForce is also given to both rocket pods below.
		GameObject missile = Kit.Make("MisslePrefab");
		missile.AddComponent<Rigidbody>();
		missile.AddComponent<BoxCollider>();
		ConstantForce force = missile.AddComponent<ConstantForce>();
		missile.AddComponent<RocketScript>();
		GameObject pool = Kit.Make("Pool");
		pool.AddComponent<PoolingSystem>().poolItems = new[] { missile };
		GameObject heli = Kit.Make("CineHeli");
		heli.AddComponent<BoxCollider>();
		heli.AddComponent<Animator>().enabled = false;
		MoveTowardsTarget move = heli.AddComponent<MoveTowardsTarget>();
		move.enabled = false;
		// Four waypoints at height 10, from z 10 to 40. The heli is expected at the last one, (0,
		// 10, 40), by 15.2 s.
		move.Target = Enumerable.Range(1, 4).Select(i => {
			Transform t = new GameObject("Point").transform;
			t.position = new Vector3(0, 10, 10 * i);
			return t;
		}).ToArray();
		GameObject rig = Kit.Make("Rig");
		NewCameraController cc = rig.AddComponent<NewCameraController>();
		// Stays off during the intro. Handing over the level turns it on.
		cc.enabled = false;
		cc.rockets = new RocketController[2];
		for(int i = 0; i < 2; i++) {
			RocketController r = cc.rockets[i] = Kid("Pod", heli).AddComponent<RocketController>();
			r.smoke = Kit.Make("Smoke");
			r.rocketConstant = force;
			r.isFiredByPlayer = true;
		}
		GameObject anim = Kit.Make("Anim");
		anim.AddComponent<CameraFade>();
		StartAnimation sa = anim.AddComponent<StartAnimation>();
		sa.cam = Kit.Make("GameCam").AddComponent<Camera>();
		sa.cam.gameObject.AddComponent<CameraFade>();
		// The game camera should take this pose, (1, 2, 3) at yaw 30, when the intro ends.
		anim.transform.position = new Vector3(1, 2, 3);
		anim.transform.rotation = Quaternion.Euler(0, 30, 0);
		sa.movement = move;
		GameObject go = Kit.Make("Cinematics");
		Cinematics cin = sa.cin = move.cin = go.AddComponent<Cinematics>();
		cin.Heli = heli;
		cin.camController = cc;
		cin.AnimStart = sa;
		cin.Building1 = Building();
		cin.Building2 = Building();
		cin.Level1Data = Kit.Make("Level1");
		Kit.Fill(cin);
		On(pool, heli, rig, go);
		return cin;
	}

	[Fact]
	public void Job18_FirstPlayRunsIntroThenHandsOverTheLevel() {
		Cinematics cin = Cine();
		Engine.Step();
		Assert.True(cin.AnimStart.gameObject.activeSelf);
		// Switching camera 2 on and off leaves the building camera showing.
		cin.SendMessage("EnableCamera2");
		cin.SendMessage("DisableCamera2");
		Assert.False(cin.Camera2.activeSelf);
		Assert.True(cin.BuildingCamera.activeSelf);
		// Focusing on the heli marks the intro as seen in preferences.
		cin.AnimStart.SendMessage("OnHeliFocus");
		Assert.Equal(1, PreferenceManager.GetCinematic());
		Engine.Run(15.2f);
		Near(new Vector3(0, 10, 40), cin.Heli.transform.position);
		// volleys at 17, 17.2, 17.4 s, buildings hit at 17.42 s
		Engine.Run(2.3f);
		// Three volleys from two pods give 6 rockets.
		Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<RocketScript>().Length);
		Assert.True(cin.Building1.health <= 0 && cin.Building2.health <= 0);
		Engine.Run(2.6f);
		// After the strike the animator takes over, with the heli facing the target.
		Assert.True(cin.Heli.GetComponent<Animator>().enabled);
		Vector3 look = (cin.target.transform.position - cin.Heli.transform.position).normalized;
		Assert.True(Vector3.Dot(cin.Heli.transform.forward, look) > 0.99f);
		cin.AnimStart.SendMessage("AnimationEndEvent");
		Engine.Run(1.6f);
		Assert.False(cin.AnimStart.gameObject.activeSelf);
		Assert.True(cin.AnimStart.cam.gameObject.activeSelf);
		// the game camera takes the intro camera's last pose
		Near(new Vector3(1, 2, 3), cin.AnimStart.cam.transform.position);
		Assert.Equal(30f, cin.AnimStart.cam.transform.eulerAngles.y, 3);
		// The level data is then on, and the intro heli and cinematics object are off. Camera
		// control is on, and its rockets ignore collisions with OriginalHeli.
		Engine.Run(18.5f);
		Assert.True(cin.Level1Data.activeSelf);
		Assert.False(cin.Heli.activeSelf);
		Assert.False(cin.gameObject.activeSelf);
		Assert.True(cin.camController.enabled);
		Assert.Same(cin.OriginalHeli, cin.camController.rockets[0].ignoreCollision);
	}

	[Fact]
	public void Job18_LaterPlaysGoStraightToTheLevel() {
		// The intro is marked as seen, so the first step skips straight to the level.
		PreferenceManager.SetCinematic();
		Cinematics cin = Cine();
		Engine.Step();
		Assert.False(cin.AnimStart.gameObject.activeSelf);
		Assert.True(cin.Level1Data.activeSelf);
		Assert.False(cin.Heli.activeSelf);
		Assert.False(cin.gameObject.activeSelf);
		Assert.True(cin.camController.enabled);
	}

	[Fact]
	public void Job20_DayNightTintsSkyAmbientAndLightOnceOrLiveInTestMode() {
		RenderSettings.skybox = new Material();
		Light sun = new GameObject("Directional light").AddComponent<Light>();
		Sniper3DDayNightCycle c = Kit.Make("Cycle").AddComponent<Sniper3DDayNightCycle>();
		Color sky = new Color(0.1f, 0.2f, 0.3f), dusk = new Color(0.9f, 0.5f, 0.2f);
		c.skyColor = sky;
		c.lightColor = dusk;
		On(c.gameObject);
		// The first step applies the sky tint, ambient light and sun colour.
		Engine.Step();
		Assert.Equal(sky, RenderSettings.skybox.GetColor("_Tint"));
		Assert.Equal(dusk, RenderSettings.ambientLight);
		Assert.Equal(dusk, sun.color);
		c.lightColor = Color.black;
		// Later colour changes are ignored, so the sun keeps the dusk colour.
		Engine.Step();
		Assert.Equal(dusk, sun.color);
		// In test mode the colours are applied on every step, so black takes effect at once.
		c.editorTestMode = true;
		Engine.Step();
		Assert.Equal(Color.black, sun.color);
		Assert.Equal(Color.black, RenderSettings.ambientLight);
	}
}
