/*
 * Drives the in-game HUD for one level: each frame it resizes and recolours the health bars from
 * the player's health, lights ammo dots in proportion to a given fraction and flashes reload text
 * on request. The bomb and coin-bomb buttons consume stored weapons, but during a tutorial they
 * only act on the matching step. Start waits two fixed-update steps, resets the scorecard and
 * subscribes to the death events of the player and every tagged enemy. Those events schedule the
 * results screen, as a failure when the player dies or a win once every counted enemy has died.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AssemblyCSharp;

public class HUDHandler : MonoBehaviour {

	public HealthController player;
	public GameObject[] healthBars;
	public GameObject sheildBar;
	public enum HealthBars {
		GREEN,
		YELLOW,
		RED
	}

	public GameObject BombUI;
	public GameObject HealthUI;
	public GameObject SheildUI;
	public TextMesh sheildCount;
	public TextMesh bombCount;
	public TextMesh coinBombCount;
	[SerializeField] private PlayerEntity Player;

	public TutorialHandler tutorialHandler;
	public GameObject Ammo;
	public TextMesh ReloadText;
	public TryOneTimeOffer.OneTimeOfferEnum offerId;
	
	/// <summary>
	/// Guards Reload so repeated calls start only one flashing coroutine; StopReload clears it
	/// again.
	/// </summary>
	private bool isReloading = false;
	private GameObject[] AmmoStatus;
	public void Reload()
	{
		if(!isReloading)
		{
			isReloading = true;
			// Started by name so that StopCoroutine("FlashReloadText") in StopReload can stop it,
			// since Unity's string form only stops coroutines started by string.
			StartCoroutine("FlashReloadText");
		}
	}
	public void StopReload()
	{
		StopCoroutine("FlashReloadText");
		ReloadText.gameObject.SetActive(false);
		isReloading = false;
	}
	IEnumerator FlashReloadText()
	{
		// Runs until stopped, one cycle per second: half a second visible, half a second hidden.
		while(true)
		{
			ReloadText.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			ReloadText.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);
		}
	}
	public UIManager _UIManager;
	// Use this for initialization
	IEnumerator Start () {
		PlayerPreferenceManager.IsComingFromGamePlay=true;
		foreach(GameObject go in healthBars){
			tk2dSprite tempSprite=go.GetComponent<tk2dSprite>();
			tempSprite.scale= new Vector3(1,1,1);
		}
		if(!AreBombsEnabled())
		{
			BombUI.SetActive(false);
		}
		AmmoStatus = GameObject.FindGameObjectsWithTag("AmmoDot");
		// Sorts the dots by their local z rotation, ascending, so index order follows the dots
		// around the ring and UpdateAmmo lights them in that order.
		Array.Sort(AmmoStatus, new CustomTransformComparer());
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		Scorecard.GetInstance().ClearScorecard();

		updateBombText();
		
		GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>().onDeath+=OnDeath;
		GameObject[]enemies=GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		// The enemy total is fixed to the tagged enemies present at this moment; OnEnemyDeath
		// compares kills against it.
		Scorecard.GetInstance().TotalEnemies=enemies.Length;
		for(int i=0;i<Scorecard.GetInstance().TotalEnemies;i++){
			enemies[i].GetComponent<HealthController>().onDeath+=OnEnemyDeath;
		}


	}

	class CustomTransformComparer : IComparer<GameObject> 
	{
	    public int Compare(GameObject x, GameObject y)
	    {
	        if (x.transform.localEulerAngles.z > y.transform.localEulerAngles.z)
	        {
	            return 1;
	        }
	        if (x.transform.localEulerAngles.z < y.transform.localEulerAngles.z)
	        {
	            return -1;
	        }
	        return 0;
	    }   
	}
	public void SetAmmo(float percent)
	{
		// Finds and sorts the dots on demand when SetAmmo runs before Start has filled the array.
		if(AmmoStatus==null || AmmoStatus.Length==0){
	        AmmoStatus = GameObject.FindGameObjectsWithTag("AmmoDot");
	        Array.Sort(AmmoStatus, new CustomTransformComparer());
		}
		foreach(GameObject go in AmmoStatus)
		{
			go.SetActive(false);
		}
		UpdateAmmo(percent);
	}
	private void UpdateAmmo(float percent)
	{
		for(int i=0;i<AmmoStatus.Length;i++)
		{
			// Lights dots from index 0 while i/count is below percent; with 10 dots and percent
			// 0.35, indices 0 to 3 (0, 0.1, 0.2, 0.3) light and index 4 (0.4) stops, so 0 lights
			// none and 1 lights all.
			if(((float)i)/((float)AmmoStatus.Length)>=percent)break;
			AmmoStatus[i].SetActive(true);
		}
	}

	// Update is called once per frame
	private float blinkRate = 0f;

	void Update () {
        // This ratio selects the colour band below, while the bars' width uses the same ratio
        // unless TotalHealth is zero or less, when it collapses to 0.
        float health = player.health / player.TotalHealth;

		if (player.TotalHealth <= 0)
		{
			foreach (GameObject healthBar in healthBars)
			{
				healthBar.transform.localScale = new Vector3(0, 1, 1);		
			}
		}
		else
		{
			foreach (GameObject healthBar in healthBars)
			{
				healthBar.transform.localScale = new Vector3((player.health / player.TotalHealth), 1, 1);
			}
		}
		
		// Bands: 0.8 and above is green, above 0.2 is yellow, 0.2 and below is a blinking red; 50
		// of 100 health gives 0.5, so yellow.
		if (health >= .8f)
		{
			healthBars[(int)HealthBars.GREEN].SetActive(true);
			healthBars[(int)HealthBars.RED].SetActive(false);
			healthBars[(int)HealthBars.YELLOW].SetActive(false);
		}
		else if (health > .2f)
		{
			healthBars[(int)HealthBars.GREEN].SetActive(false);
			healthBars[(int)HealthBars.RED].SetActive(false);
			healthBars[(int)HealthBars.YELLOW].SetActive(true);
		}
		else
		{
			// Accumulates frame time; each time it passes 0.5 seconds the red bar toggles and the
			// counter resets, so red flips about every half second.
			blinkRate+=Time.deltaTime;
			healthBars[(int)HealthBars.GREEN].SetActive(false);
			if(blinkRate>0.5f)
			{
				healthBars[(int)HealthBars.RED].SetActive(!healthBars[(int)HealthBars.RED].activeSelf);
				blinkRate = 0f;
			}
			healthBars[(int)HealthBars.YELLOW].SetActive(false);
		}
	}
	
	public bool AreBombsEnabled()
	{
		// Bombs are unavailable when the cached transport is Helicopter; Start hides the bomb UI
		// in that case.
		if (Constant.CachedSelectedHeli == Constant.PlayerTransport.Helicopter)
		{
			print("Bombs not allowed");
			return false;
		}
		return true;
	}

	public void updateSheildCount(){
		sheildCount.text = Constant.SHEILD_INVETORY_COUNT.ToString();
	}

	void onSheildPressed(){
		updateSheildCount();
	}
	public void onBombPressed() {
		
		// In a tutorial only the USE_BOMB step accepts the press, and there it notifies the
		// tutorial instead of consuming a bomb or unlocking the achievement; the bomb still fires.
		if (Constant.IS_TUTORIAL_ACTIVE && tutorialHandler.getCurrentTutorialStep() != GameData.TutorialStep.USE_BOMB)
			return;
		if (Player.getBombCount() > 0) {
			if (Constant.IS_TUTORIAL_ACTIVE) {
				tutorialHandler.BombButtonPressed();
			} else {


				PreferenceManager.SetWeaponConsumed(Constant.Player_Secondary_Weapon_Type.Bomb, 1);
				AchievementController.UnlockAchievement(Constants.ACHIEVEMENT_ID_USE_BOMB);

			}
			// The bomb takes the rotation of element 2 of the camera controller's AmosArray.
			Player.fireBomb(GameObject.FindObjectOfType<NewCameraController>().AmosArray[2].rotation);
			updateBombText();
		}
	}
	public void updateBombText() {
		bombCount.text = Player.getBombCount().ToString();
	}
	public void updateCoinBombText() {
		coinBombCount.text = PreferenceManager.GetWeaponBought (Constant.Player_Secondary_Weapon_Type.CoinBomb).ToString () + "";
	}

	public void PickUpShield()
	{
		animateZoomGameObject(SheildUI);
		PreferenceManager.SetWeaponBought(Constant.Player_Secondary_Weapon_Type.Shield,1);
		sheildCount.text = PreferenceManager.GetWeaponBought(Constant.Player_Secondary_Weapon_Type.Shield) + "";
	}

	public void PickUpBomb()
	{
		animateZoomGameObject(BombUI);
		PreferenceManager.SetWeaponBought(Constant.Player_Secondary_Weapon_Type.Bomb,1);
		bombCount.text = PreferenceManager.GetWeaponBought(Constant.Player_Secondary_Weapon_Type.Bomb) + "";
	}

	public void PickUpHealth()
	{
	}

	public void onConvertToCoinsPressed() {
		
		if (Constant.IS_TUTORIAL_ACTIVE && tutorialHandler.getCurrentTutorialStep() != GameData.TutorialStep.USE_COINBOMB)
			return;
		// Same gating as the bomb button, keyed to the USE_COINBOMB step and the stored coin-bomb
		// count.
		if (PreferenceManager.GetWeaponBought(Constant.Player_Secondary_Weapon_Type.CoinBomb) > 0) {
			if (Constant.IS_TUTORIAL_ACTIVE) {
				tutorialHandler.coinBombButtonPressed();
			} else {

				PreferenceManager.SetWeaponConsumed(Constant.Player_Secondary_Weapon_Type.CoinBomb, 1);
				AchievementController.UnlockAchievement(Constants.ACHIEVEMENT_ID_USE_COINBOMB);

			}
			StartCoroutine(convertBulletsToCoins(FindObjectsOfType<PlayerBullet>()));
			updateCoinBombText ();

		}
	}

	IEnumerator convertBulletsToCoins(PlayerBullet[] bullets) {
		int i = 0;
		for (; i < bullets.Length; i++) {
			// Only active, convertible bullets not flagged as player bullets turn into coins worth
			// 1; their running coroutines are stopped before they start chasing the player.
			if (!bullets[i].isPlayerBullet && bullets[i].gameObject.activeSelf && bullets[i].canConvertToCoin) {
				bullets[i].isCoin = true;
				bullets[i].coinValue = 1;
				tk2dSprite bltSpr = bullets[i].GetComponent<tk2dSprite>();
				bltSpr.SetSprite("coin");
				bltSpr.color = Color.white;
				bullets[i].StopAllCoroutines();
				bullets[i].startFollowShot(player.gameObject, 8, 3600);
				// Spreads the work over frames by yielding after converting a bullet whose array
				// index is a multiple of 5, such as 0, 5 or 10.
				if (i % 5 == 0)
					yield return null;
			}
		}
	}

	public void animateZoomGameObject(GameObject go)
	{
		iTween.PunchScale(go,new Vector3(1.3f,1.3f,1.0f),1.0f);
	}
	
	void OnDeath(HealthController h){
		StartCoroutine(showFailAfterDelay(isWon:false));
	}
	/// <summary>
	/// Serves both outcomes: after 3 seconds it pauses the game, hides the radar and passes the
	/// reward values, using LEVEL_COMPLETED when won and MISSILE_DESTROYED otherwise.
	/// </summary>
	IEnumerator showFailAfterDelay(bool isWon){
		yield return new WaitForSeconds(3.0f);
		Constant.pauseGame();
		FindObjectOfType<Copter3DHUDHandler>().radar.gameObject.SetActive(false);
	    _UIManager.GotoFailComplete(
			RewardSystem.GetInstance().GetMissionScore(isWon: isWon),
			RewardSystem.GetInstance().GetDestructionScore(),
			0,
			0,
			RewardSystem.GetInstance().GetXPReward(isWon: isWon),
			RewardSystem.GetInstance().GetGoldReward(isWon: isWon),
			RewardSystem.GetInstance().GetCashReward(isWon: isWon),
			winFailContext: isWon?FailCompleteUIManager.WinFailContext.LEVEL_COMPLETED:FailCompleteUIManager.WinFailContext.MISSILE_DESTROYED
			);
	}
	public void ForceCompleteLevel(){
		StartCoroutine(showFailAfterDelay(isWon:true));
	}
	/// <summary>
	/// Each enemy death counts the kill, logs it with the level number and adds that enemy's cash
	/// and gold; reaching the fixed total schedules the win screen.
	/// </summary>
	void OnEnemyDeath(HealthController h){
		Scorecard.GetInstance().EnemiesKilled++;
		GAEventLogger.LogDesignEvent(string.Format("Mission{0}:EnemyKilled{1}",Constant.CURRENT_LVL,Scorecard.GetInstance().EnemiesKilled.ToString()));
		print(Scorecard.GetInstance().EnemiesKilled.ToString()+"/"+Scorecard.GetInstance().TotalEnemies.ToString());
		Scorecard.GetInstance().AddScore(h.killCashValue);
		Scorecard.GetInstance().AddGold(h.killGoldValue);
		if(Scorecard.GetInstance().EnemiesKilled>=Scorecard.GetInstance().TotalEnemies){
			StartCoroutine(showFailAfterDelay(isWon:true));
		}
	}

}
