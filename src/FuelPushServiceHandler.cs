using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour {
	
	public static AndroidJavaObject fuelPushServiceApi;
	
	void Start () {
		if( GameObject.FindGameObjectsWithTag("FuelServiceManager").Length > 1 )
		{
			Destroy ( this.gameObject );
		}
		
		DontDestroyOnLoad(this.gameObject);
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJNI.AttachCurrentThread();
		}	
		AppResume();
		
	}//Start
	// Update is called once per frame
	void Update () {
	
	}//Update
	
	public void AppExit(int timeToNotify) {
		
		if(!PlayerPreferenceManager.IsNotificationOn())
			return;
		
        if (Application.platform != RuntimePlatform.Android)
            return;
		Debug.Log (" ... AppExit" + timeToNotify);
		using (AndroidJavaClass  jc 		 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo 		 = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			AndroidJavaClass  jcFuelPush = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");		
			int minTimePurchase = GetMinPurchaseTimer();
			int minTimeUpgrade = GetMinUpgradeTimer();
			jcFuelPush.CallStatic("appExit",timeToNotify,86400,minTimePurchase,minTimeUpgrade,-100,-100);
			jcFuelPush.Dispose();
		}
	}//AppExit
	
	public int GetMinUpgradeTimer()
	{
		int minTimeUpgrade = 0;
		var timerList = new System.Collections.Generic.List<int>();
		var dateList = new System.Collections.Generic.List<System.DateTime>();
		for (int i = 0; i < TimerPreference.MissleUpgrades.GetLength(0); i++) {
			for (int j = 0; j < TimerPreference.MissleUpgrades.GetLength(1); j++) {
				dateList.Add(TimerPreference.GetMissleUpgradeTimer(i, j));
			}//for	
		}//for
		
		for (int i = 0; i < TimerPreference.CannonUpgrades.GetLength(0); i++) {
			for (int j = 0; j < TimerPreference.CannonUpgrades.GetLength(1); j++) {
				dateList.Add(TimerPreference.GetCannonUpgradeTimer(i, j));
			}//for	
		}//for		
		
		foreach(System.DateTime  date in dateList)
		{
			if ((date - System.DateTime.UtcNow).TotalSeconds > 10 )
			{
				timerList.Add((int)(date - System.DateTime.UtcNow).TotalSeconds);
				
			}//if
			                                     
			
		}//foreach			
		
		if(timerList.Count == 0)
		{
			minTimeUpgrade = -100;	
		}else
		{
			minTimeUpgrade = timerList[0];
			foreach(int time in timerList)
			{
				if(time < minTimeUpgrade)
				{
					minTimeUpgrade=time;
				}
					
			}
		}//else
		return minTimeUpgrade;
		
	}//GetMinUpgradeTimer

		
	public int GetMinPurchaseTimer()
	{
		int minTimerPurchase  = 0;
		var timerList = new System.Collections.Generic.List<int>();
		System.DateTime [] Heli = new System.DateTime[TimerPreference.HeliBuyTime.Length];
		for(int i = 0; i<TimerPreference.HeliBuyTime.Length ; i++)
		{
			Heli[i] = TimerPreference.GetHeliBuyTimer(i);
			if((Heli[i]- System.DateTime.UtcNow ).TotalSeconds > 10 )
			{
				timerList.Add((int)(Heli[i]- System.DateTime.UtcNow ).TotalSeconds);
			}//if                                             
                                     
		}//for

		System.DateTime [] Missle = new System.DateTime[TimerPreference.MissleBuyTime.Length];
		for (int i = 0; i < TimerPreference.MissleBuyTime.Length; i++) {
			Missle[i] = TimerPreference.GetMissleBuyTimer(i);
			if((Missle[i]- System.DateTime.UtcNow ).TotalSeconds > 10)
			{
				timerList.Add((int)(Missle[i]- System.DateTime.UtcNow ).TotalSeconds);
			}//if	
		}//for
		
		
		System.DateTime [] Bomb = new System.DateTime[TimerPreference.BombBuyTime.Length];
		for (int i = 0; i < TimerPreference.BombBuyTime.Length; i++) {
			Bomb[i] = TimerPreference.GetBombBuyTimer(i);
			if((Bomb[i] - System.DateTime.UtcNow ).TotalSeconds > 10 )
			{
				timerList.Add((int)(Bomb[i] - System.DateTime.UtcNow ).TotalSeconds);
			}//if
		}//for	
		
		
		System.DateTime [] Cannon = new System.DateTime[TimerPreference.CannonBuyTime.Length];
		for (int i = 0; i < TimerPreference.CannonBuyTime.Length; i++) {
			Cannon[i] = TimerPreference.GetCannonBuyTimer(i);
			if ((Cannon[i] - System.DateTime.UtcNow).TotalSeconds > 10 )
			{
				timerList.Add( (int)( Cannon[i] - System.DateTime.UtcNow).TotalSeconds ) ;
			}//if
		}//for
		if(timerList.Count == 0)
		{
			minTimerPurchase = -100;	
		}else
		{
		    minTimerPurchase = timerList[0];
			foreach(int time in timerList)
			{
				if(time < minTimerPurchase)
				{
					minTimerPurchase = time;
				}
					
			}
		}//else
		return minTimerPurchase;
		
	}//GetMinPurchaseTimer	
	
	public void AppResume()
	{
		if (Application.platform != RuntimePlatform.Android)
            return;		
		using (AndroidJavaClass  jc 		 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo 		 = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			AndroidJavaClass  jcFuelPush = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
			jcFuelPush.CallStatic("StopService");
			jcFuelPush.Dispose();
		}
	}//AppResume
	void OnApplicationPause(bool pauseStatus ) {
#if UNITY_ANDROID && !UNITY_EDITOR
		if(pauseStatus)
		{
			Debug.Log("EnergyTime"+ FuelManager.RemainingSeconds);
			if(FuelManager.RemainingSeconds > 5f )
			{
				print("OnApplicationPAUSE.... Timer" + FuelManager.RemainingSeconds);
				Debug.Log("android.test.purchased ... AppExit");
				AppExit((int)(FuelManager.RemainingSeconds*1000));
			}else
			{
				AppExit(-2000);
			}			
		} 		
		else
		{
			 print ("OnApplicationResume");
			AppResume();
		}		
#endif
	}//OnApplicationPause
	
	
	void OnApplicationQuit() {
#if UNITY_ANDROID && !UNITY_EDITOR
		AppExit((int)(FuelManager.RemainingSeconds*1000));
#endif
	}
		
}//FuelPushServiceHandler
