// The start: does the host's part (scenes, the player's input, frames) and lets the game's classes
// do and log the rest.
using System;
using UnityEngine;

/// <summary>
/// Runs one scripted session against the engine host: menu, workshop tutorial, then the first
/// level, logging each step.
/// </summary>
static class Program {

	static void Main()
	{
		Engine.RegisterScene("Menu", Scenes.Menu);
		Engine.RegisterScene("IntermediateScene", Scenes.Level);

		Say("Menu: the app starts");
		Application.LoadLevel(0);
		Engine.Run(1);

		Say("Menu: open the workshop");
		// The workshop starts inactive and FindObjectOfType skips inactive objects, so a second
		// runs after GotoWorkshop before the lookup.
		UnityEngine.Object.FindObjectOfType<UIManager>().GotoWorkshop();
		Engine.Run(1);
		WorkshopUIManager shop = UnityEngine.Object.FindObjectOfType<WorkshopUIManager>();

		Say("Workshop tutorial: open the rocket pods");
		// These four calls follow the tutorial's order: rocket tab, starter pack, buy, upgrade.
		shop.SelectOption(WorkshopUIManager.WorkshopOption.ROCKET);
		Say("Workshop tutorial: pick the starter pack");
		shop.SetRocket(WorkshopUIManager.RocketType.STARTER);
		Say("Workshop tutorial: buy it");
		shop.BuyRocket();
		Say("Workshop: " + PlayerPreferenceManager.GetSelectedRocket() + " pods equipped, " + shop.DynamicWeapons.Count + " shown on the helicopter");
		Say("Workshop tutorial: upgrade it with " + PlayerPreferenceManager.GetCash() + " cash");
		shop.UpgradeRocket();
		Engine.Run(1);

		Say("Workshop: switch to cannons and try to buy the orange one with " + PlayerPreferenceManager.GetGold() + " gold");
		shop.SelectOption(WorkshopUIManager.WorkshopOption.CANNON);
		shop.SetCannon(WorkshopUIManager.CannonType.ORANGE);
		shop.BuyCannon();

		Say("Menu: 25 s later the app goes to the background and comes back");
		Engine.Run(25);
		Engine.Pause(true);
		Engine.Pause(false);

		Say("Play: load the level; the first play runs the intro");
		Application.LoadLevel("IntermediateScene");
		Engine.Run(1);
		Say("Intro: the helicopter comes into focus (animation event)");
		// Find skips inactive objects and IntroCamera is built inactive, so the level must have
		// switched it on by now.
		Send("IntroCamera", "OnHeliFocus");
		// 1 s plus 37 s puts the intro at 38 s; the 3.5 s below passes the 40 s handover.
		Engine.Run(37);
		Say("Intro: the animation ends (animation event); the level takes over at 40 s");
		Send("IntroCamera", "AnimationEndEvent");
		Engine.Run(3.5f);

		Say("Level: the tank ahead opens fire");
		HealthController player = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthController>();
		Engine.Run(2);
		Say("Level: player health " + player.health + "/" + player.TotalHealth);

		Say("Level: call in an air strike on the three nearest enemies");
		player.GetComponent<NewHelicopterController>().fireAircraft();
		Engine.Run(2);

		Say("Level: hold Bullet, tap Missile, tilt right whenever the aim marker has no enemy");
		GameObject aim = GameObject.Find("AimSprite");
		Send("Bullet", "OnPress", true);
		// Stops once no Enemy-tagged object remains, or after 3000 frames at most.
		for (int frame = 0; GameObject.FindGameObjectsWithTag("Enemy").Length > 0 && frame < 3000; frame++) {
			// Tilt x is 1 while the marker shows no enemy and 0 while one is aimed at.
			Input.acceleration = new Vector3(aim.activeSelf ? 0f : 1f, 0f, 0f);
			// While aimed, a missile goes every 25th frame: frames 0, 25, 50 and so on.
			if (aim.activeSelf && frame % 25 == 0)
				Send("Missile", "OnClick");
			Engine.Step();
		}
		// Releases the gun and levels the tilt so nothing fires or turns during the wait below.
		Send("Bullet", "OnPress", false);
		Input.acceleration = Vector3.zero;

		Say("Level: every enemy destroyed; the result comes 3 s later");
		Engine.Run(4);

		Say("Saved: gold " + PlayerPreferenceManager.GetGold() + ", cash " + PlayerPreferenceManager.GetCash()
			+ ", games played " + PreferenceManager.NumberOfTimesGameIsPlayed);
	}

	static void Say(string line)
	{
		Console.WriteLine("== " + line + " ==");
	}

	// A button press or an animation event: a message to the object of that name.
	static void Send(string objectName, string message, object value = null)
	{
		GameObject go = GameObject.Find(objectName);
		// A released button sends false, which is boxed and not null, so it still goes with its
		// value.
		if (value == null)
			go.SendMessage(message);
		else
			go.SendMessage(message, value);
	}
}
