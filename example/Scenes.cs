// The host's scene builders: what the engine would load from the scene files, made of the game's
// real components and blank placeholder objects where the scenes hold art or UI.
using System;
using System.Reflection;
using UnityEngine;

static class Scenes {

	// Scene 0: the services that live across scenes, the menu screens and the workshop tutorial.
	public static void Menu()
	{
		Obj("GameState", null, null, typeof(GameState));
		Obj("UpsightManager", null, "UpsightManager", typeof(UpsightAdmanager));
		Obj("TapJoy", null, null, typeof(CustomTapJoyScript));
		Obj("FuelPushService", null, "FuelServiceManager", typeof(FuelPushServiceHandler));
		Obj("MenusTutorial", null, null, typeof(MenusTutorialManager));

		UIManager ui = Obj("UIManager").AddComponent<UIManager>();
		ui.Store = Hidden<StoreUIManager>("Store");
		ui.FailComplete = Hidden<FailCompleteUIManager>("ResultScreen");
		WorkshopUIManager shop = ui.Workshop = Hidden<WorkshopUIManager>("Workshop");
		// Helicopter models in StoreHeliType order; the weapon models hang under them.
		shop.Helis = Array.ConvertAll(Enum.GetNames(typeof(StoreUIManager.StoreHeliType)), n => Obj(n, shop.transform));
		shop.HeliParent = Array.ConvertAll(shop.Helis, h => h.transform);
		Fill(shop);
		shop.PlayButton.gameObject.AddComponent<PositionPlay>();
		shop.UpgradeProblem.gameObject.AddComponent<TimerTicker>().TimerType = TimerTicker.Type.CANNON;
		shop.RocketUpgradeProblem.gameObject.AddComponent<TimerTicker>().TimerType = TimerTicker.Type.MISSLE;
		shop.BombBuyProblem.gameObject.AddComponent<TimerTicker>().TimerType = TimerTicker.Type.BOMB;
		RushCost(shop.CannonBuyRushButton, CostUpdate.ButtonType.CANNON);
		RushCost(shop.CannonUpgradeRushButton, CostUpdate.ButtonType.CANNON);
		RushCost(shop.RocketUpgradeRushButton, CostUpdate.ButtonType.MISSLE);
		RushCost(shop.BombBuyRushButton, CostUpdate.ButtonType.BOMB);
	}

	// The level: intro cinematic, the player's helicopter under the camera holder, the pool, the
	// HUD and three enemies in front of the player (tank ahead, jeep and target building to the right).
	public static void Level()
	{
		GameObject mainCamera = Obj("MainCamera", null, "MainCamera", typeof(Camera), typeof(CameraFade));
		Obj("SoundManager").AddComponent<SoundManagerScript>().sounds = new AudioSource[] { Obj("MissileExplosionSound").AddComponent<AudioSource>() };
		Fill(Obj("RadarHUD").AddComponent<Copter3DHUDHandler>());
		UIManager ui = Obj("UIManager").AddComponent<UIManager>();
		ui.FailComplete = Hidden<FailCompleteUIManager>("ResultScreen");

		// The pooled hit effect: a 2D Toolkit sprite whose clip hides it, then hands it back to the pool.
		GameObject explosion = Prefab("Explosion", typeof(explosionScript), typeof(Renderer), typeof(tk2dSpriteAnimator));
		explosion.GetComponent<tk2dSpriteAnimator>().clips = new tk2dSpriteAnimationClip[] { Clip("Hit"), Clip("HitLazer") };
		explosion.AddComponent<HitAnimationHandler>();
		GameObject jet = Prefab("Jet", typeof(AudioSource), typeof(AirStrikeJet));
		Resources.Register("Prefabs/Jet", jet);
		GameObject bullet = Prefab("BulletPrefab", typeof(Rigidbody), typeof(ConstantForce), typeof(BoxCollider), typeof(BulletScript));
		bullet.GetComponent<BulletScript>().explosionParticle = explosion;
		((BoxCollider)bullet.collider).size = new Vector3(0.5f, 0.5f, 0.5f);
		GameObject rocket = Prefab("MisslePrefab", typeof(Rigidbody), typeof(ConstantForce), typeof(BoxCollider), typeof(RocketScript));
		rocket.GetComponent<RocketScript>().explosionParticle = explosion;
		Obj("Fire Spray", rocket.transform);
		GameObject smoke = Prefab("Smoke", typeof(SmokeScript));
		Obj("Pool").AddComponent<PoolingSystem>().poolItems = new GameObject[] { bullet, rocket, explosion };

		// The camera holder turns with the tilt and carries the guns and rocket pods; the
		// helicopter follows a point under it.
		GameObject holder = Obj("CameraHolder", null, "CameraHolder", typeof(Camera));
		Fill(holder.AddComponent<AimScript>());
		GameObject heli = Obj("PlayerHeli", null, "Player", typeof(BoxCollider), typeof(Rigidbody), typeof(HealthController), typeof(PlayerEntity));
		heli.rigidbody.isKinematic = true;
		heli.GetComponent<HealthController>().explosionParticle = explosion;
		NewHelicopterController flight = heli.AddComponent<NewHelicopterController>();
		flight.helicopterMainRotor = Obj("MainRotor", heli.transform).transform;
		flight.helicopterRearRotor = Obj("RearRotor", heli.transform).transform;
		flight.helicopterBody = Obj("Body", heli.transform).transform;
		flight.target = Obj("HeliTarget", holder.transform).transform;
		flight.height = 2;
		NewCameraController cam = holder.AddComponent<NewCameraController>();
		cam.enabled = false;	// the intro hands it over
		cam.bulletControllers = new BulletController[2];
		cam.rockets = new RocketController[2];
		for (int i = 0; i < 2; i++) {
			BulletController gun = Obj("Gun" + i, holder.transform).AddComponent<BulletController>();
			gun.transform.localPosition = new Vector3(i * 2 - 1, 0, 1);
			gun.bulletConstant = bullet.GetComponent<ConstantForce>();
			gun.ignoreCollision = heli;
			cam.bulletControllers[i] = gun;
			RocketController pod = Obj("RocketPod" + i, holder.transform).AddComponent<RocketController>();
			pod.transform.localPosition = new Vector3(i * 3 - 1.5f, -0.5f, 0);
			pod.smoke = smoke;
			pod.rocketConstant = rocket.GetComponent<ConstantForce>();
			pod.ignoreCollision = heli;
			pod.isFiredByPlayer = true;
			cam.rockets[i] = pod;
		}

		// The level's gameplay part, switched on when the intro ends.
		GameObject level = Obj("Level1Data");
		level.SetActive(false);
		HUDHandler hud = Obj("HUD", level.transform).AddComponent<HUDHandler>();
		hud.player = heli.GetComponent<HealthController>();
		hud.healthBars = new GameObject[] { Obj("HealthGreen", hud.transform, null, typeof(tk2dSprite)),
			Obj("HealthYellow", hud.transform, null, typeof(tk2dSprite)), Obj("HealthRed", hud.transform, null, typeof(tk2dSprite)) };
		hud._UIManager = ui;
		typeof(HUDHandler).GetField("Player", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hud, heli.GetComponent<PlayerEntity>());
		Fill(hud);
		for (int i = 0; i < 8; i++)
			Obj("AmmoDot" + i, hud.Ammo.transform, "AmmoDot").transform.localEulerAngles = new Vector3(0, 0, 45 * i);
		Obj("Bullet", hud.transform, null, typeof(evenList));
		Obj("Missile", hud.transform, null, typeof(evenList));
		Obj("CalibrateBTN", hud.transform, null, typeof(evenList));
		Obj("UpBTN", hud.transform, null, typeof(TempEventListner));
		Obj("DownBTN", hud.transform, null, typeof(TempEventListner));
		Obj("TargetBuildings", level.transform, null, typeof(TargetBuildings));

		GameObject tank = Enemy("Tank", level.transform, HealthController.EnemyType.TANK, 0, 60, explosion, typeof(Rigidbody), typeof(jumpAndFall));
		GameObject turret = Obj("Turret", tank.transform);
		TankTurretController turretControl = turret.AddComponent<TankTurretController>();	// fires back every ROF seconds
		turretControl.Barrelrotator = Obj("BarrelRotator", turret.transform);
		BulletController tankGun = Obj("Barrel", turretControl.Barrelrotator.transform).AddComponent<BulletController>();
		tankGun.transform.localPosition = new Vector3(0, 1, 0);
		tankGun.isFiredByPlayer = false;
		tankGun.damage = 50;
		tankGun.bulletConstant = bullet.GetComponent<ConstantForce>();
		tankGun.ignoreCollision = tank;
		turretControl.Barrels = new GameObject[] { tankGun.gameObject };
		turretControl.ROF = 2;
		tank.AddComponent<ShipController>().shipTurrets = new TurretController[] { turretControl };
		tank.GetComponent<HealthController>().ObjectsToDisable = new GameObject[] { turret };

		GameObject jeep = Enemy("Jeep", level.transform, HealthController.EnemyType.JEEP, 30, 40, explosion, typeof(Rigidbody), typeof(jumpAndFall), typeof(NavMeshAgent));
		// It drives back and forth on its bearing between points 40 and 50 units out.
		GameObject road = Obj("JeepRoad", level.transform);
		road.transform.position = jeep.transform.position;
		Obj("Near", road.transform).transform.position = jeep.transform.position * (40f / 45f);
		Obj("Far", road.transform).transform.position = jeep.transform.position * (50f / 45f);
		jeep.GetComponent<NavMeshAgent>().speed = 2;
		MoveJeep drive = jeep.AddComponent<MoveJeep>();
		drive.TargetGO = road;
		drive.distanceFromTarget = 1;

		GameObject target = Enemy("TargetBuilding", level.transform, HealthController.EnemyType.TARGET_BUILDING, 60, 60, explosion);
		GameObject marker = Obj("TargetMarker", target.transform, "Target_Building");
		Fill(marker.AddComponent<SceneToUIPosition>());

		// The intro: a cinematic helicopter flies a path while the player's pods destroy two buildings.
		Cinematics cin = Obj("Cinematics").AddComponent<Cinematics>();
		cin.Heli = Obj("CinematicHeli", null, null, typeof(Animator));
		cin.Heli.GetComponent<Animator>().enabled = false;
		MoveTowardsTarget path = cin.Heli.AddComponent<MoveTowardsTarget>();
		path.enabled = false;
		path.cin = cin;
		path.Target = new Transform[4];
		for (int i = 0; i < 4; i++) {
			path.Target[i] = Obj("IntroWaypoint" + i).transform;
			path.Target[i].position = new Vector3(20 - 10 * i, 10, 10 * i - 40);
		}
		cin.camController = cam;
		cin.Building1 = Building("Building1", -3, explosion);
		cin.Building2 = Building("Building2", 3, explosion);
		cin.Level1Data = level;
		cin.OriginalHeli = heli;
		GameObject intro = Obj("IntroCamera", null, null, typeof(CameraFade));
		intro.SetActive(false);
		cin.AnimStart = intro.AddComponent<StartAnimation>();
		cin.AnimStart.cin = cin;
		cin.AnimStart.movement = path;
		cin.AnimStart.cam = mainCamera.GetComponent<Camera>();
		Fill(cin);
	}

	// A blank placeholder object with the given components.
	static GameObject Obj(string name, Transform parent = null, string tag = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// An inactive original, as prefabs are: its copies are active.
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	// A screen UIManager shows on demand.
	static T Hidden<T>(string name) where T : Component
	{
		return Prefab(name, typeof(T)).GetComponent<T>();
	}

	// Every placeholder field still empty gets a blank object under its owner: a GameObject, a
	// TextMesh, a button, or an array of blanks (weapon model prefabs carry a "Fire Spray" child).
	static void Fill(MonoBehaviour owner)
	{
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			if (f.GetValue(owner) != null)
				continue;
			if (t == typeof(GameObject))
				f.SetValue(owner, Obj(f.Name, owner.transform));
			else if (t == typeof(TextMesh) || t == typeof(tk2dButton))
				f.SetValue(owner, Obj(f.Name, owner.transform, null, t).GetComponent(t));
			else if (t == typeof(GameObject[])) {
				GameObject[] items = new GameObject[Count(f.Name)];
				for (int i = 0; i < items.Length; i++) {
					items[i] = f.Name.EndsWith("Prefabs") ? Prefab(f.Name + i) : Obj(f.Name + i, owner.transform);
					if (f.Name == "RocketPrefabs")
						Obj("Fire Spray", items[i].transform);
				}
				f.SetValue(owner, items);
			}
		}
	}

	// Array sizes the workshop indexes: four of each item, slot and tab, and the rocket pylons and
	// extra slots of each helicopter (ROCKET_PODS, EXTRA_SLOTS in its HeliAttributeDictionary).
	static int Count(string field)
	{
		if (field == "Hind_RegularSlot")
			return 4;
		if (field.EndsWith("RegularSlot") || field.StartsWith("Kawasaki_") || field.StartsWith("Hind_"))
			return 2;
		return 4;
	}

	// A hit clip of three frames at 10 fps: the second hides the sprite, the last ends it.
	static tk2dSpriteAnimationClip Clip(string name)
	{
		tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[3];
		for (int i = 0; i < 3; i++)
			frames[i] = new tk2dSpriteAnimationFrame();
		frames[1].eventInfo = "DisbleRenderOfParent";
		frames[2].eventInfo = "AnimationEnded";
		return new tk2dSpriteAnimationClip { name = name, fps = 10, frames = frames };
	}

	// A rush button shows its gold cost on a "RushValue" text.
	static void RushCost(GameObject button, CostUpdate.ButtonType type)
	{
		button.AddComponent<CostUpdate>()._Type = type;
		Obj("RushValue", button.transform, null, typeof(TextMesh));
	}

	// An enemy 45 units out at the bearing given, with its AI settings child.
	static GameObject Enemy(string name, Transform level, HealthController.EnemyType type, float bearing, float health, GameObject explosion, params Type[] parts)
	{
		GameObject e = Obj(name, level, "Enemy", parts);
		e.AddComponent<BoxCollider>();
		e.transform.position = Quaternion.Euler(0, bearing, 0) * new Vector3(0, 0, 45);
		((BoxCollider)e.collider).size = new Vector3(4, 4, 4);
		Obj("AIController", e.transform, null, typeof(AIController));
		GameObject strike = Obj("AirStrikeExplosion", e.transform);
		strike.AddComponent<AirCraftExplosion>().explosionPrefab = Obj("StrikeFire", strike.transform);
		strike.GetComponent<AirCraftExplosion>().explosionPrefab.SetActive(false);
		HealthController hc = Wreckable(e);
		hc.enemyType = type;
		hc.health = health;
		hc.explosionParticle = explosion;
		hc.XP = 50;
		hc.killGoldValue = 10;
		return e;
	}

	// Health with a body renderer that turns black on death.
	static HealthController Wreckable(GameObject go)
	{
		HealthController hc = go.AddComponent<HealthController>();
		hc.toBlackenOnDeath = new Renderer[] { go.AddComponent<Renderer>() };
		hc.deadColor = Color.black;
		return hc;
	}

	// A building the intro destroys, 70 units ahead.
	static HealthController Building(string name, float x, GameObject explosion)
	{
		GameObject b = Obj(name, null, null, typeof(BoxCollider));
		b.transform.position = new Vector3(x, 0, 70);
		((BoxCollider)b.collider).size = new Vector3(6, 6, 6);
		HealthController hc = Wreckable(b);
		hc.enemyType = HealthController.EnemyType.BUILDING;
		hc.explosionParticle = explosion;
		return hc;
	}
}
