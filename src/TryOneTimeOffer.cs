/*
 * Shows a one-time offer panel and logs that it was presented. Dismissing opens a warning dialog,
 * where Dismiss closes both, Cancel closes only the warning, and tryOffer resumes the game with
 * the chopper offer flag set, clears the scorecard and loads IntermediateScene.
 */
using AssemblyCSharp;
using UnityEngine;

public class TryOneTimeOffer : MonoBehaviour
{
	public enum OneTimeOfferEnum
	{
		ONE_TIME_AP3D_HELI_KAWASAKI,
		ONE_TIME_AP3D_ROCKET_INTERMEDIATE
	}
	public OneTimeOfferEnum OfferID;

	public GameObject WarningDialog;

	// Use this for initialization
	void Start ()
	{

	}

	void OnEnable()
	{
		// Any value other than the rocket offer is logged as offer 2.
		if(OfferID == OneTimeOfferEnum.ONE_TIME_AP3D_ROCKET_INTERMEDIATE) GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow , "Presented OnetimeOffer1");
		else GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow , "Presented OnetimeOffer2");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OfferDismissed()
	{
		WarningDialog.SetActive(true);
	}

	public void Dismiss()
	{
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow , "Dismiss2");

		WarningDialog.SetActive(false);
		gameObject.SetActive(false);
	}

	public void tryOffer()
	{
		Constant.playWithOneTimeChopperOffer = true;
		Constant.resumeGame();
		Scorecard.GetInstance().ClearScorecard();
		
		Application.LoadLevel("IntermediateScene");
	}

	public void Cancel()
	{
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.OneTimeOfferFlow , "Cancel");

		WarningDialog.SetActive(false);
	}
}
