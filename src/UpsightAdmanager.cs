/*
 * Initializes Upsight at start with the Android token and secret set in the Inspector, and reports
 * an app open then and again on every resume. Its object survives scene loads. SendContentRequest
 * forwards a placement name, as AdManager.ShowPHContent does.
 */
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
  public string androidAppToken;
  public string androidAppSecret;
  public string iosAppToken;
  public string iosAppSecret;

  void Start ()
  {
    DontDestroyOnLoad(gameObject);
    Upsight.init(androidAppToken, androidAppSecret, null);
    Upsight.requestAppOpen();
  }
  public void SendContentRequest(string placement)
  {
    Upsight.sendContentRequest(placement, true, true, null);
    Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);
  }

   void OnApplicationPause(bool pauseStatus)
  {
    // Only resumes (pauseStatus false) report another app open.
    if(pauseStatus==false)
      Upsight.requestAppOpen();
  }

	
	// Update is called once per frame
  void Update ()
  {
  }
}
