/*
 * Acts as a bootstrap object that survives scene loads. Awake optionally wipes PlayerPrefs,
 * reports the app open to MoPub, activates Google Play Games with debug logging, and starts a
 * login coroutine. OnApplicationPause shows the Upsight game-resume placement on alternate
 * resumes. It ignores the first 25 seconds of runtime and the first pause event after that.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using System;

public class GameState : MonoBehaviour
{
		const float INIT_TIME = 25f;

		bool doneInit = false;
		bool shownOnce = false;

		public bool shouldClearPrefs;

		void Awake ()
		{
				// A flag set in the Inspector. It removes every PlayerPrefs key, including the
				// timers and upgrade levels that TimerPreference stores.
				if (shouldClearPrefs) {
				PlayerPrefs.DeleteAll ();
				}

				MoPubAndroid.reportApplicationOpen ();
				// recommended for debugging:
				GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

				// Activate the Google Play Games platform
				GooglePlayGames.PlayGamesPlatform.Activate ();

				DontDestroyOnLoad (gameObject);

				StartCoroutine (LoginPlayServices ());
		}

		IEnumerator LoginPlayServices ()
		{
				// Waits one fixed-update step, so the check below runs after Awake has finished.
				yield return new WaitForFixedUpdate ();
				if (!Social.localUser.authenticated) {
				}
		}

		public void OnLoadAC (UnityEngine.SocialPlatforms.IAchievement[] achievements)
		{
				Debug.Log ("GPGUI: Loaded Achievements: " + achievements.Length);
		}

		void OnEnable ()
		{
				Debug.Log ("*********Enable");

		}

		
		void OnDisable ()
		{
		}
		void onAdLoaded (object sender, EventArgs args)
		{
				print ("HandleAdLoaded event received.");
		}
		void OnApplicationPause (bool pauseStatus)
		{
				//Prevents ADManager from being called when game starts
				if (Time.realtimeSinceStartup < INIT_TIME) {
						Debug.Log ("returning, realtime is : " + Time.realtimeSinceStartup);
						return;
				}

				
				//Does not show ad when game is opened for the first time
				if (!doneInit) {
						// The first event after INIT_TIME only sets this flag, whether it is a
						// pause or a resume.
						doneInit = true;
				} else {
						

						// Only resumes (pauseStatus false) go on; pause events are ignored here.
						if (pauseStatus == false) {
								
								// Alternates on each resume: the 1st resume shows the placement
								// and sets shownOnce, the 2nd only clears it, the 3rd shows again,
								// and so on.
								if (shownOnce == false) {
										shownOnce = true;
										AdManager.ShowPHContent (AdManager.PH_GAMERESUME);

								} else {
										shownOnce = false;
								}
						}
				}
		}

		void Update ()
		{
		}


}
