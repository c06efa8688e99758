/*
 * Runs xUnit combat scenarios against the game's scripts on the in-memory engine. Each test builds
 * its scene with the helpers below, advances the clock with Engine.Step or Engine.Run, and then
 * asserts on health, rewards, activation and poses. The constructor resets shared state first, and
 * most tests call Cam before anything else so that a camera tagged MainCamera exists. The helpers
 * build on each other: Enemy makes a tagged body with an AIController child, Player, Building and
 * Unit extend it, and Shell and Turret wire projectiles through a PoolingSystem. Expected losses
 * come from the same preference values the game reads, divided by 7.4.
 */
using UnityEngine;
using Xunit;
using Type = HealthController.EnemyType;

public class CombatTests {

	/// <summary>
	/// xUnit creates a new instance for each test, so Kit.Reset runs before every test. Assertions
	/// on absolute totals, such as Constants.currentCash being 0 or 700, assume this reset.
	/// </summary>
	public CombatTests() {
		Kit.Reset();
	}

	static void Cam() {
		new GameObject("Cam").AddComponent<Camera>().tag = "MainCamera";
	}

	/// <summary>
	/// The items are assigned before SetActive(true), so anything the pool does when it is
	/// activated already sees them.
	/// </summary>
	static void Pool(params GameObject[] items) {
		GameObject p = Kit.Make("Pool");
		p.AddComponent<PoolingSystem>().poolItems = items;
		p.SetActive(true);
	}

	/// <summary>
	/// Builds a pooled projectile that has a rigidbody, a ConstantForce and a collider, plus a
	/// pooled "Boom" object that carries explosionScript as its explosion. Both go into one pool,
	/// so firing and exploding both draw from it.
	/// </summary>
	static GameObject Shell<T>(string name) where T : MonoBehaviour {
		GameObject s = Kit.Make(name);
		s.AddComponent<Rigidbody>();
		s.AddComponent<ConstantForce>();
		s.AddComponent<BoxCollider>();
		GameObject boom = Kit.Make("Boom");
		boom.AddComponent<explosionScript>();
		// The field is set by reflection because BulletScript and RocketScript are used here only
		// through a field name they share. A T without a public explosionParticle field makes
		// GetField return null, and the SetValue call then throws.
		typeof(T).GetField("explosionParticle").SetValue(s.AddComponent<T>(), boom);
		Pool(s, boom);
		return s;
	}

	/// <summary>
	/// Places a body at (x, 0, z) and gives it a collider, a rigidbody, jumpAndFall, an active
	/// child named AIController (Unit and the tests look it up by that name) and a
	/// HealthController. The tests expect its health to start at 100, since they assert 100 minus
	/// the damage.
	/// </summary>
	static HealthController Enemy(string name, float x, float z, Type type = Type.TANK, string tag = "Enemy") {
		GameObject g = Kit.Make(name, tag);
		g.transform.position = new Vector3(x, 0, z);
		g.AddComponent<BoxCollider>();
		g.AddComponent<Rigidbody>();
		g.AddComponent<jumpAndFall>();
		Kit.Make("AIController", null, g).AddComponent<AIController>().gameObject.SetActive(true);
		HealthController h = Kit.Fill(g.AddComponent<HealthController>(), 1);
		h.enemyType = type;
		// The object is activated only after enemyType is set, so whatever runs on activation sees
		// the final type.
		g.SetActive(true);
		return h;
	}

	/// <summary>
	/// An Enemy tagged Player with a PlayerEntity added. Its health is compared against
	/// PlayerPreferenceManager.GetPlayerHealth().
	/// </summary>
	static HealthController Player(float x, float z) {
		HealthController p = Enemy("Player", x, z, Type.TANK, "Player");
		p.gameObject.AddComponent<PlayerEntity>();
		return p;
	}

	/// <summary>
	/// A TARGET_BUILDING enemy with an active child "Mark" tagged Target_Building that carries a
	/// SceneToUIPosition.
	/// </summary>
	static HealthController Building(string name, float x) {
		HealthController h = Enemy(name, x, 0, Type.TARGET_BUILDING);
		GameObject mark = Kit.Make("Mark", "Target_Building", h.gameObject);
		Kit.Fill(mark.AddComponent<SceneToUIPosition>());
		mark.SetActive(true);
		return h;
	}

	/// <summary>
	/// The tests read ui.FailComplete.gameObject.activeSelf as "the result screen is shown".
	/// </summary>
	static UIManager Results() {
		UIManager ui = new GameObject("UI").AddComponent<UIManager>();
		ui.FailComplete = Kit.Make("Result").AddComponent<FailCompleteUIManager>();
		return ui;
	}

	/// <summary>
	/// Mounts a turret on body with ROF 1, so it fires once per second (see the Job15 timeline).
	/// Its gun is marked as not fired by the player and ignores collisions with body.
	/// </summary>
	static TankTurretController Turret(GameObject body, GameObject shell) {
		GameObject t = Kit.Make("Turret", null, body);
		TankTurretController tc = Kit.Fill(t.AddComponent<TankTurretController>(), 1);
		tc.ROF = 1;
		BulletController gun = Kit.Make("Gun", null, t).AddComponent<BulletController>();
		gun.isFiredByPlayer = false;
		gun.bulletConstant = shell.GetComponent<ConstantForce>();
		gun.ignoreCollision = body;
		gun.gameObject.SetActive(true);
		t.SetActive(true);
		return tc;
	}

	/// <summary>
	/// The loss one player cannon hit should cause. For example, an attack of 74 gives 10.
	/// </summary>
	static float CannonDamage() {
		return PlayerPreferenceManager.GetCannonAttack(PlayerPreferenceManager.GetSelectedCannon()) / 7.4f;
	}

	/// <summary>
	/// Pressing and holding the Bullet button for 0.16 s fires one shell from the camera holder's
	/// gun. The tank 30 ahead loses one cannon hit, the player is untouched, and the explosion
	/// clone exists after 0.3 s.
	/// </summary>
	[Fact]
	public void Job01_HeldBulletButtonDamagesTankByAttackOver7_4() {
		Cam();
		GameObject shell = Shell<BulletScript>("Shell");
		HealthController player = Player(0, 0), tank = Enemy("Tank", 0, 30);
		GameObject holder = Kit.Make("Holder", "CameraHolder");
		BulletController gun = Kit.Make("Gun", null, holder).AddComponent<BulletController>();
		gun.bulletConstant = shell.GetComponent<ConstantForce>();
		gun.ignoreCollision = player.gameObject;
		gun.gameObject.SetActive(true);
		holder.AddComponent<NewCameraController>().bulletControllers = new[] { gun };
		holder.SetActive(true);
		GameObject button = new GameObject("Bullet");
		button.AddComponent<evenList>();
		button.SendMessage("OnPress", true);
		// one shot: the next needs another 0.1 s
		Engine.Run(0.16f);
		button.SendMessage("OnPress", false);
		Engine.Run(0.3f);
		Assert.Equal(100 - CannonDamage(), tank.health, 3);
		Assert.Equal(PlayerPreferenceManager.GetPlayerHealth(), player.health);
		Assert.NotNull(GameObject.Find("Boom(Clone)"));
		// The explosion clone must be gone within one more second.
		Engine.Run(1f);
		Assert.Null(GameObject.Find("Boom(Clone)"));
	}

	/// <summary>
	/// Splash from a starter rocket: Tank at (0,30) is hit directly. Near is 15 from the impact,
	/// within 20, so it takes the same loss. Far is 30 away and keeps 100.
	/// </summary>
	[Fact]
	public void Job02_MissileButtonRocketHitsWithin20AndFireByNameShowsChild() {
		Cam();
		PlayerPreferenceManager.SetSelectedRocket(WorkshopUIManager.RocketType.STARTER);
		GameObject shell = Shell<RocketScript>("Rocket");
		Kit.Make("Flame", null, shell);
		HealthController player = Player(0, 0), tank = Enemy("Tank", 0, 30), near = Enemy("Near", 15, 30), far = Enemy("Far", 30, 30);
		GameObject holder = Kit.Make("Holder", "CameraHolder");
		RocketController pod = Kit.Make("Pod", null, holder).AddComponent<RocketController>();
		pod.rocketConstant = shell.GetComponent<ConstantForce>();
		pod.ignoreCollision = player.gameObject;
		pod.smoke = Kit.Make("Smoke");
		pod.isFiredByPlayer = true;
		pod.gameObject.SetActive(true);
		holder.AddComponent<NewCameraController>().rockets = new[] { pod };
		holder.SetActive(true);
		GameObject button = new GameObject("Missile");
		button.AddComponent<evenList>();
		Engine.Step();
		button.SendMessage("OnClick");
		Engine.Run(0.5f);
		float damage = PlayerPreferenceManager.GetRocketAttack(WorkshopUIManager.RocketType.STARTER) / 7.4f;
		Assert.Equal(100 - damage, tank.health, 3);
		Assert.Equal(100 - damage, near.health, 3);
		Assert.Equal(100f, far.health);
		// Firing by name must leave the rocket's child "Flame" active and turn the pod to a yaw of
		// 90.
		pod.fire("Flame", Quaternion.Euler(0, 90, 0));
		Assert.True(Object.FindObjectOfType<RocketScript>().transform.FindChild("Flame").gameObject.activeSelf);
		Assert.Equal(90f, pod.transform.eulerAngles.y, 3);
	}

	/// <summary>
	/// The launcher's yaw of 90 makes its forward +x, so the rocket leaves at about (100, 0, 0). It
	/// hits Ahead at (40,0,0) for 25 (100 to 75). Meanwhile the launcher turns toward Nearest at
	/// (0,0,30), which is 30 away against 40, ending with its forward near +z.
	/// </summary>
	[Fact]
	public void Job03_GuidedRocketFliesAlongYawAndLauncherHomesOnNearestEnemy() {
		Cam();
		GameObject shell = Shell<RocketScript>("Guided");
		HealthController ahead = Enemy("Ahead", 40, 0), nearest = Enemy("Nearest", 0, 30);
		GameObject launcher = Kit.Make("Launcher");
		launcher.transform.rotation = Quaternion.Euler(0, 90, 0);
		launcher.AddComponent<BoxCollider>();
		GuidedRocketController g = launcher.AddComponent<GuidedRocketController>();
		g.homingMissile = launcher.AddComponent<Rigidbody>();
		g.homingMissile.isKinematic = true;
		g.smoke = Kit.Make("Smoke");
		g.rocketConstant = shell.GetComponent<ConstantForce>();
		g.ignoreCollision = launcher;
		g.damage = 25;
		launcher.SetActive(true);
		Engine.Step();
		g.fire();
		// The velocity is read right after fire, before any step, so it checks the launch speed
		// and not the motion.
		Vector3 v = Object.FindObjectOfType<RocketScript>().rigidbody.velocity;
		Assert.Equal(100f, v.x, 1);
		Assert.Equal(0f, v.z, 0);
		Engine.Run(0.5f);
		Assert.Equal(75f, ahead.health);
		Assert.Equal(100f, nearest.health);
		Assert.True(Vector3.Distance(launcher.transform.forward, Vector3.forward) < 0.01f);
	}

	/// <summary>
	/// Four ships at z = 100, 130, 160 and 190. The jet strike must take 40 from the three nearest
	/// (100 to 60) and spare the fourth. Three jets exist after 1.1 s and none after 15 more
	/// seconds.
	/// </summary>
	[Fact]
	public void Job04_AirStrikeJetsHitTheThreeNearestEnemiesBy40() {
		Cam();
		GameObject jet = Kit.Make("Jet");
		jet.AddComponent<AudioSource>();
		jet.AddComponent<AirStrikeJet>();
		Resources.Register("Prefabs/Jet", jet);
		HealthController[] ships = new HealthController[4];
		for(int i = 0; i < 4; i++) {
			ships[i] = Enemy("Ship" + i, 0, 100 + 30 * i);
			GameObject fx = Kit.Make("Strike", null, ships[i].gameObject);
			fx.AddComponent<AirCraftExplosion>().explosionPrefab = Kit.Make("Fire", null, fx);
			fx.SetActive(true);
		}
		NewHelicopterController heli = Kit.Fill(new GameObject("Heli").AddComponent<NewHelicopterController>());
		heli.target = null;
		new GameObject("Holder").AddComponent<NewCameraController>();
		Engine.Step();
		heli.fireAircraft();
		Engine.Run(1.1f);
		Assert.Equal(new[] { 60f, 60f, 60f, 100f }, System.Array.ConvertAll(ships, s => s.health));
		Assert.Equal(3, Object.FindObjectsOfType<AirStrikeJet>().Length);
		Engine.Run(15f);
		Assert.Empty(Object.FindObjectsOfType<AirStrikeJet>());
	}

	/// <summary>
	/// The first hit of 90 leaves 30 of 120. The second hit of 30 kills the tank, which must then
	/// clear its tag, pay 700 cash, 2 coins and 5 XP, blacken its parts, give its gun a rigidbody,
	/// lose its AIController and be thrown up at 10.
	/// </summary>
	[Fact]
	public void Job05_TankHitScalesBarThenDiesPaysRewardsAndIsWrecked() {
		Cam();
		HealthController tank = Enemy("Tank", 0, 0);
		tank.health = 120;
		tank.XP = 5;
		tank.killGoldValue = 2;
		tank.deadColor = Color.black;
		Engine.Step();
		tank.getHitWithDamage(90);
		// The bar scales with health left over starting health: 30 / 120 = 0.25.
		Assert.Equal(0.25f, tank.healthBar.localScale.x, 3);
		tank.getHitWithDamage(30);
		Engine.Run(0.3f);
		Assert.Equal("", tank.tag);
		Assert.Equal(700, Constants.currentCash);
		Assert.Equal(2, Constants.currentCoin);
		Assert.Equal(5, Scorecard.GetInstance().GetXP());
		Assert.Equal(Color.black, tank.toBlackenOnDeath[0].material.color);
		Assert.NotNull(tank.gun.GetComponent<Rigidbody>());
		Assert.Null(tank.transform.FindChild("AIController"));
		Assert.Equal(10f, tank.rigidbody.velocity.y);
	}

	/// <summary>
	/// A hit of 60 leaves the tank at 40, below minHealthForHelp 50, so it calls for help. Helper
	/// starts at (20,0,0) and must end at least 3 units closer to the player at (0,0,40) within one
	/// second, even with an Enemy-tagged TargetBuilding object present.
	/// </summary>
	[Fact]
	public void Job05_CallForHelpSendsTheBatchToThePlayerPastATargetBuilding() {
		Cam();
		HealthController player = Player(0, 40), tank = Enemy("Tank", 0, 0);
		AIController ai = tank.GetComponentInChildren<AIController>();
		ai.canCallForHelp = true;
		ai.minHealthForHelp = 50;
		new GameObject("TargetBuilding").tag = "Enemy";
		HealthController helper = Enemy("Helper", 20, 0);
		helper.GetComponentInChildren<AIController>().canGoForHelp = true;
		helper.gameObject.AddComponent<NavMeshAgent>();
		Engine.Step();
		tank.getHitWithDamage(60);
		Engine.Run(1f);
		Assert.True(Vector3.Distance(helper.transform.position, player.transform.position) < Vector3.Distance(new Vector3(20, 0, 0), player.transform.position) - 3);
	}

	/// <summary>
	/// Destroying one of two target buildings must not end the level, even 4 s later. Destroying
	/// the last one must show the result within 3.1 s and set timeScale to 0.
	/// </summary>
	[Fact]
	public void Job06_LastTargetBuildingDestroyedCompletesTheLevel() {
		Cam();
		UIManager ui = Results();
		HUDHandler hud = Kit.Make("HUD").AddComponent<HUDHandler>();
		hud._UIManager = ui;
		hud.enabled = false;
		hud.gameObject.SetActive(true);
		Kit.Fill(new GameObject("Radar").AddComponent<Copter3DHUDHandler>());
		Kit.Fill(new GameObject("Sound").AddComponent<SoundManagerScript>(), 1);
		TargetBuildings count = new GameObject("Targets").AddComponent<TargetBuildings>();
		HealthController a = Building("A", 0), b = Building("B", 100);
		Engine.Step();
		Assert.Equal(2, count.TargetBuildingsCount);
		a.getHitWithDamage(100);
		Engine.Run(4f);
		Assert.False(ui.FailComplete.gameObject.activeSelf);
		b.getHitWithDamage(100);
		Engine.Run(3.1f);
		Assert.True(ui.FailComplete.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}

	/// <summary>
	/// The aim sprite must sit at the enemy's screen x while the enemy is ahead, and keep that x
	/// for 0.1 s after the enemy moves away. It must be hidden by 0.3 s, back at 640, which is half
	/// of the default 1280 screen width.
	/// </summary>
	[Fact]
	public void Job10_AimMarkerFollowsEnemyAheadAndHolds0_2s() {
		GameObject holder = Kit.Make("Holder", "CameraHolder");
		Kit.Make("Cam", null, holder).AddComponent<Camera>().gameObject.SetActive(true);
		holder.transform.position = new Vector3(-5, 0, 0);
		holder.SetActive(true);
		GameObject tank = new GameObject("Tank");
		tank.tag = "Enemy";
		tank.AddComponent<BoxCollider>();
		tank.transform.position = new Vector3(0, 0, 20);
		AimScript aim = Kit.Fill(new GameObject("Aim").AddComponent<AimScript>());
		Engine.Step();
		float x = holder.GetComponentInChildren<Camera>().WorldToScreenPoint(tank.transform.position).x;
		Assert.True(aim.AimSprite.activeSelf);
		Assert.Equal(x, aim.AimSprite.transform.localPosition.x, 3);
		tank.transform.position = new Vector3(50, 0, 20);
		Engine.Run(0.1f);
		Assert.True(aim.AimSprite.activeSelf);
		Assert.Equal(x, aim.AimSprite.transform.localPosition.x, 3);
		Engine.Run(0.2f);
		Assert.False(aim.AimSprite.activeSelf);
		Assert.Equal(640f, aim.AimSprite.transform.localPosition.x);
	}

	/// <summary>
	/// ROF is 1. The player at (20,20) is diagonal from the turret at the origin, so the barrel
	/// should face (1,0,1) normalized.
	/// </summary>
	[Fact]
	public void Job15_TankTurretAimsAndHitsPlayerEveryRof() {
		Cam();
		GameObject shell = Shell<BulletScript>("Shell");
		TankTurretController turret = Turret(Enemy("Tank", 0, 0).gameObject, shell);
		// no player yet: the turret waits for one
		Assert.DoesNotContain("ERROR", Kit.Output(() => Engine.Step()));
		HealthController player = Player(20, 20);
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(turret.Barrels[0].transform.forward, new Vector3(1, 0, 1).normalized) < 0.01f);
		float full = PlayerPreferenceManager.GetPlayerHealth();
		Assert.Equal(full, player.health);
		// shots leave at 1 s and 2 s and take about 0.45 s to arrive
		Engine.Run(1.3f);
		// The clock stands at one step plus 1.8 s here: the shot fired at 1 s has landed at about
		// 1.45 s, and the shot fired at 2 s has not left yet.
		Assert.Equal(full - 1, player.health);
		Engine.Run(1f);
		// At about 2.8 s the second shot, landing at about 2.45 s, has taken one more point.
		Assert.Equal(full - 2, player.health);
	}

	/// <summary>
	/// An Enemy with its collider disabled and its AIController child given a LookAtScript and a
	/// SceneToUIPosition whose arrow starts hidden. On reads that arrow and AIController.enable to
	/// tell whether a unit has been brought in.
	/// </summary>
	static HealthController Unit(string name, float x) {
		HealthController h = Enemy(name, x, 0);
		GameObject ai = h.transform.FindChild("AIController").gameObject;
		ai.AddComponent<LookAtScript>();
		Kit.Fill(ai.AddComponent<SceneToUIPosition>()).arrow.SetActive(false);
		h.GetComponent<BoxCollider>().enabled = false;
		return h;
	}

	static bool On(GameObject unit) {
		return unit.GetComponentInChildren<AIController>().enable && unit.GetComponentInChildren<SceneToUIPosition>().arrow.activeSelf;
	}

	/// <summary>
	/// Sets health to 0 directly instead of calling getHitWithDamage, so no hit handling runs.
	/// </summary>
	static void Kill(params GameObject[] units) {
		foreach(GameObject u in units) {
			u.GetComponent<HealthController>().health = 0;
		}
	}

	/// <summary>
	/// Builds the boss stage with the player at (0,-50), tanks at x = 0, 10, 20 and 30 (up to the
	/// given count), turrets at x = -10 to -40, one boss gun at 50 and a noHit boss at 60.
	/// Scorecard.TotalEnemies is set to 9, so kills count down from 9.
	/// </summary>
	static BossComponentsMovement Stage(int tanks) {
		Cam();
		Player(0, -50);
		BossComponentsMovement m = Kit.Make("Stage").AddComponent<BossComponentsMovement>();
		m.tanks = new GameObject[tanks];
		m.turrets = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			if(i < tanks) {
				m.tanks[i] = Unit("Tank" + i, 10 * i).gameObject;
			}
			m.turrets[i] = Unit("Turret" + i, -10 * i - 10).gameObject;
		}
		m.bossGuns = new[] { Unit("Gun", 50).gameObject };
		HealthController boss = Unit("AirCarrier", 60);
		boss.noHit = true;
		m.boss = boss.gameObject;
		m.targetPosition1 = new GameObject("P1");
		m.targetPosition1.transform.position = new Vector3(5, 0, 40);
		m.targetPosition2 = new GameObject("P2");
		m.gameObject.SetActive(true);
		Scorecard.GetInstance().TotalEnemies = 9;
		return m;
	}

	/// <summary>
	/// One step brings in only the first pair of tanks. Tank 0 reaches P1's z of 40 by 10.2 s.
	/// Killing that pair brings in tank 3 and turrets 0 and 1. Killing those turrets brings in
	/// turret 3 within 5.1 s. The boss stays noHit until a kill leaves 8.
	/// </summary>
	[Fact]
	public void Job16_BossStageBringsTankPairsThenTurretsThenBossGunsAt8Left() {
		BossComponentsMovement m = Stage(4);
		HealthController boss = m.boss.GetComponent<HealthController>();
		Engine.Step();
		Assert.True(On(m.tanks[1]));
		Assert.False(On(m.tanks[2]));
		Engine.Run(10.2f);
		Assert.Equal(40f, m.tanks[0].transform.position.z, 3);
		Kill(m.tanks[0], m.tanks[1]);
		Engine.Step();
		Assert.True(On(m.tanks[3]) && On(m.turrets[1]));
		Assert.False(On(m.turrets[2]));
		Kill(m.turrets[0], m.turrets[1]);
		Engine.Run(5.1f);
		Assert.True(On(m.turrets[3]));
		Assert.True(boss.noHit);
		// 9 total minus 1 killed leaves 8, which opens the boss: noHit is cleared and the boss
		// guns' AIControllers are enabled.
		Scorecard.GetInstance().EnemiesKilled = 1;
		Engine.Step();
		Assert.False(boss.noHit);
		Assert.True(m.bossGuns[0].GetComponentInChildren<AIController>().enable);
	}

	/// <summary>
	/// With three tanks, the last one comes in alone, and its death must log no ERROR. Two kills at
	/// once skip from 9 straight to 7, and the boss must still open, and only once.
	/// </summary>
	[Fact]
	public void BossStageEndsOnASingleTankAndOpensTheBossOnceWhenKillsSkipPast8Left() {
		BossComponentsMovement m = Stage(3);
		HealthController boss = m.boss.GetComponent<HealthController>();
		Engine.Run(5.1f);
		Kill(m.tanks[0], m.tanks[1]);
		Engine.Step();
		Assert.True(On(m.tanks[2]) && On(m.turrets[1]));
		Kill(m.turrets[0], m.turrets[1]);
		Engine.Run(5.1f);
		Assert.True(On(m.turrets[3]));
		Kill(m.tanks[2]);
		Assert.DoesNotContain("ERROR", Kit.Output(() => Engine.Run(0.1f)));
		// two enemies die in one frame: 9 left, then 7
		Scorecard.GetInstance().EnemiesKilled = 2;
		Engine.Step();
		Assert.False(boss.noHit);
		Assert.True(m.bossGuns[0].GetComponentInChildren<AIController>().enable);
		// a dead gun loses its AIController; the boss is not opened again
		Object.Destroy(m.bossGuns[0].transform.FindChild("AIController").gameObject);
		Assert.DoesNotContain("ERROR", Kit.Output(() => Engine.Run(0.1f)));
	}

	/// <summary>
	/// AnimationEnded must start the first animator at once and the second after about 1 s,
	/// together with disabling ObjectsToDisable. About 4 s later the hull must be gray, the smoke
	/// shown and EnemyScript off. The player must then be at least 1000 from the origin and the
	/// result shown.
	/// </summary>
	[Fact]
	public void Job17_BossTankAnimationEndedBlowsUpWrecksAndShowsWin() {
		UIManager ui = Results();
		new GameObject("Manager").AddComponent<BossTankManager>();
		new GameObject("Shake").AddComponent<CameraShake>();
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerEntity>();
		GameObject tank = Kit.Make("BossTank");
		tank.AddComponent<EnemyScript>();
		tank.AddComponent<BombScript>().particleBoom = Kit.Make("Boom");
		TankAnimationEnded end = tank.AddComponent<TankAnimationEnded>();
		GameObject hull = new GameObject("Hull");
		hull.AddComponent<Renderer>();
		end.ObjectsToWreck = new[] { hull };
		Kit.Fill(end, 2);
		foreach(Animator a in end._Animator) {
			a.gameObject.SetActive(false);
		}
		end.DestructionSmoke.SetActive(false);
		tank.SetActive(true);
		Engine.Step();
		tank.SendMessage("AnimationEnded");
		Assert.True(end._Animator[0].gameObject.activeSelf);
		Assert.False(end._Animator[1].gameObject.activeSelf);
		Engine.Run(1.05f);
		Assert.True(end._Animator[1].gameObject.activeSelf);
		Assert.False(end.ObjectsToDisable[0].activeSelf);
		Assert.False(ui.FailComplete.gameObject.activeSelf);
		Engine.Run(4f);
		Assert.Equal(Color.gray, hull.renderer.material.color);
		Assert.True(end.DestructionSmoke.activeSelf);
		Assert.False(tank.GetComponent<EnemyScript>().enabled);
		Assert.True(player.transform.position.magnitude >= 1000);
		Assert.True(ui.FailComplete.gameObject.activeSelf);
	}

	/// <summary>
	/// A frame whose eventInfo is e. The animator reads these per frame at the clip's fps.
	/// </summary>
	static tk2dSpriteAnimationFrame Frame(string e) {
		return new tk2dSpriteAnimationFrame { eventInfo = e };
	}

	/// <summary>
	/// At 10 fps each frame lasts 0.1 s, so the "DisbleRenderOfParent" frame (index 1) hides the
	/// renderer by 0.1 s and "AnimationEnded" (index 3) deactivates the hit by 0.3 s. The next
	/// InstantiateAPS must then hand back the same object.
	/// </summary>
	[Fact]
	public void Job19_SeaHitSpriteHidesOnClipEventThenReturnsToPool() {
		Constant.IsSeaLevel = true;
		GameObject hit = Kit.Make("Hit");
		hit.AddComponent<Renderer>();
		hit.AddComponent<tk2dSpriteAnimator>().clips = new[] { new tk2dSpriteAnimationClip {
			name = "Hit", fps = 10, frames = new[] { Frame(""), Frame("DisbleRenderOfParent"), Frame(""), Frame("AnimationEnded") } } };
		hit.AddComponent<HitAnimationHandler>();
		Pool(hit);
		GameObject h = PoolingSystem.Instance.InstantiateAPS("Hit", Vector3.zero, Quaternion.identity);
		Engine.Step();
		Assert.Equal(0.02f, h.transform.localScale.x, 4);
		Assert.Equal(90f, h.transform.localEulerAngles.x, 3);
		Assert.True(h.renderer.enabled);
		Engine.Run(0.1f);
		Assert.False(h.renderer.enabled);
		Assert.True(h.activeSelf);
		Engine.Run(0.2f);
		Assert.False(h.activeSelf);
		Assert.Same(h, PoolingSystem.Instance.InstantiateAPS("Hit", Vector3.zero, Quaternion.identity));
	}

	/// <summary>
	/// Ten 0.1 s frames drop the bomb from 20 past its explosion height. The renderer must then be
	/// hidden and the particles emitting with their collider on, and within 1.6 s the bomb must be
	/// back in the pool, inactive.
	/// </summary>
	[Fact]
	public void Job19_AirStrikeBombAt10FpsExplodesAtTheHeightAndRecycles() {
		GameObject bomb = Kit.Make("Bomb");
		bomb.AddComponent<Renderer>();
		bomb.AddComponent<AudioSource>();
		GameObject fx = Kit.Make("Particles", null, bomb);
		fx.AddComponent<BoxCollider>();
		bomb.AddComponent<AirStrikeBomb>().particles = fx.AddComponent<ParticleEmitter>();
		fx.SetActive(true);
		Pool(bomb);
		AirStrikeBomb b = PoolingSystem.Instance.InstantiateAPS("Bomb", new Vector3(0, 20, 0), Quaternion.identity).GetComponent<AirStrikeBomb>();
		b.dropBomb(0);
		Assert.False(b.particles.emit);
		// 3 units a frame: the bomb passes the height without coming within 0.5 of it
		for(int i = 0; i < 10; i++) {
			Engine.Step(0.1f);
		}
		Assert.False(b.renderer.enabled);
		Assert.True(b.particles.emit && b.particles.collider.enabled);
		Assert.True(b.gameObject.activeSelf);
		Engine.Run(1.6f);
		Assert.False(b.gameObject.activeSelf);
	}

	/// <summary>
	/// Three lethal hits each on a tank and a building must pay out only once each. Job05 shows
	/// that one tank death pays 700 cash, so 750 is that plus the building's 50. The coins are the
	/// tank's 3, and onDeath fires once.
	/// </summary>
	[Fact]
	public void KillRewardIsPaidOncePerDeathAlsoForTargetBuildings() {
		Cam();
		Kit.Fill(new GameObject("Sound").AddComponent<SoundManagerScript>(), 1);
		HealthController tank = Enemy("Tank", 0, 0), building = Building("B", 100);
		tank.killGoldValue = 3;
		building.killCashValue = 50;
		int deaths = 0;
		tank.onDeath += h => deaths++;
		Engine.Step();
		for(int i = 0; i < 3; i++) {
			tank.getHitWithDamage(100);
			building.getHitWithDamage(100);
		}
		Engine.Run(1f);
		Assert.Equal(750, Constants.currentCash);
		Assert.Equal(3, Constants.currentCoin);
		Assert.Equal(1, deaths);
	}

	/// <summary>
	/// The test checks Explosion.activeSelf to see whether and when each blast has gone off.
	/// </summary>
	static BossExplosion Blast() {
		BossExplosion b = new GameObject("Blast").AddComponent<BossExplosion>();
		b.Explosion = Kit.Make("Fire");
		return b;
	}

	/// <summary>
	/// Each enemy type takes a different death path. The soldier plays A_DEATHSTANDING, the boss
	/// gun dies with the boss, and the first boss blast shows at once. By 0.3 s the jeep is thrown
	/// up at 10 and loses its NavMeshAgent, the ship loses its collider and is frozen, and the
	/// soldier's scripts stop. The helicopter is destroyed by 2.6 s, when the second blast shows,
	/// and the ship has sunk to y -3.4 by 7.6 s.
	/// </summary>
	[Fact]
	public void DeathBranchesPerEnemyType() {
		Cam();
		HealthController jeep = Enemy("Jeep", 0, 0, Type.JEEP), heli = Enemy("Heli", 50, 0, Type.HELICOPTER),
			ship = Enemy("Ship", 100, 0, Type.SHIP), soldier = Enemy("Soldier", 150, 0, Type.SOLDIER),
			boss = Enemy("AirCarrier", 200, 0, Type.TOWER), gun = Enemy("Gun", 250, 0, Type.TOWER);
		jeep.gameObject.AddComponent<NavMeshAgent>();
		ship.gameObject.AddComponent<ShipController>();
		soldier.gameObject.AddComponent<ShipController>();
		soldier.Soldier.AddComponent<Animator>();
		soldier.Soldier.AddComponent<SoldierAnimScript>();
		soldier.Soldier.AddComponent<LookAtScript>();
		BossExplosion[] blasts = { Blast(), Blast() };
		boss.bossExplosion = new[] { blasts[0].gameObject, blasts[1].gameObject };
		boss.bossGuns = new[] { gun.gameObject };
		Engine.Step();
		foreach(HealthController h in new[] { jeep, heli, ship, soldier, boss }) {
			h.getHitWithDamage(100);
		}
		Assert.Equal(SoldierAnimScript.A_DEATHSTANDING, soldier.Soldier.GetComponent<Animator>().GetInteger("Anim"));
		Assert.True(gun.health <= 0);
		Assert.True(blasts[0].Explosion.activeSelf);
		Assert.False(blasts[1].Explosion.activeSelf);
		Engine.Run(0.3f);
		Assert.Equal(10f, jeep.rigidbody.velocity.y);
		Assert.True(jeep.GetComponent<NavMeshAgent>() == null);
		Assert.False(ship.collider.enabled);
		Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, ship.rigidbody.constraints);
		Assert.False(soldier.GetComponent<ShipController>().enabled);
		Assert.False(soldier.Soldier.GetComponent<LookAtScript>().enabled);
		Assert.True(heli != null);
		Engine.Run(2.3f);
		Assert.True(heli == null);
		Assert.True(blasts[1].Explosion.activeSelf);
		Engine.Run(5f);
		Assert.Equal(-3.4f, ship.transform.position.y, 3);
	}

	/// <summary>
	/// After the land turret dies its ShipController must be disabled, and in 3 s its ROF-1 turret
	/// must not hurt the player.
	/// </summary>
	[Fact]
	public void DeadLandTurretsShipTurretsStopFiring() {
		Cam();
		GameObject shell = Shell<BulletScript>("Shell");
		HealthController player = Player(20, 20), post = Enemy("Post", 0, 0, Type.LAND_TURRET);
		post.gameObject.AddComponent<ShipController>().shipTurrets = new TurretController[] { Turret(post.gameObject, shell) };
		Engine.Step();
		post.getHitWithDamage(100);
		Engine.Run(3f);
		Assert.False(post.GetComponent<ShipController>().enabled);
		Assert.Equal(PlayerPreferenceManager.GetPlayerHealth(), player.health);
	}

	/// <summary>
	/// The player's shot hits Tank at (0,30). Near is 8 away and shares the loss, Far is 13 away
	/// and keeps 100, and the player is 5 away yet is spared. The second shot, not from the player
	/// and with damage 7, must cost the player exactly 7 and leave the tank unchanged.
	/// </summary>
	[Fact]
	public void PlayerBulletSplashSparesPlayerAndEnemyBulletHasNoSplash() {
		Cam();
		GameObject shell = Shell<BulletScript>("Shell");
		HealthController player = Player(5, 30), tank = Enemy("Tank", 0, 30), near = Enemy("Near", -8, 30), far = Enemy("Far", -13, 30);
		BulletController gun = new GameObject("Gun").AddComponent<BulletController>();
		gun.gameObject.AddComponent<BoxCollider>();
		gun.ignoreCollision = gun.gameObject;
		gun.bulletConstant = shell.GetComponent<ConstantForce>();
		Engine.Step();
		gun.fire();
		Engine.Run(0.5f);
		float d = CannonDamage(), full = PlayerPreferenceManager.GetPlayerHealth();
		Assert.Equal(100 - d, tank.health, 3);
		Assert.Equal(100 - d, near.health, 3);
		Assert.Equal(100f, far.health);
		Assert.Equal(full, player.health);
		gun.isFiredByPlayer = false;
		gun.damage = 7;
		gun.fire();
		Engine.Run(1f);
		Assert.Equal(full - 7, player.health);
		Assert.Equal(100 - d, tank.health, 3);
	}

	/// <summary>
	/// A noHit enemy must ignore a hit of 500: its health, bar scale and Enemy tag stay, and no
	/// cash is paid.
	/// </summary>
	[Fact]
	public void NoHitEnemyKeepsHealthAndNeverDies() {
		Cam();
		HealthController boss = Enemy("Boss", 0, 0);
		boss.noHit = true;
		Engine.Step();
		boss.getHitWithDamage(500);
		Engine.Run(0.5f);
		Assert.Equal(100f, boss.health);
		Assert.Equal(1f, boss.healthBar.localScale.x);
		Assert.Equal("Enemy", boss.tag);
		Assert.Equal(0, Constants.currentCash);
	}
}
