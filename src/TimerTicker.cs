/*
 * Counts a seconds value down each frame and shows it on this object's TextMesh as
 * minutes:seconds. When a countdown started by SetTicker reaches zero, it calls once into
 * StoreUIManager or WorkshopUIManager, chosen by TimerType, so that screen refreshes its state.
 */
using UnityEngine;

public class TimerTicker : MonoBehaviour 
{
	public enum Type{HELI, MISSLE, CANNON, BOMB};

	public Type TimerType;

	private float Ticker;
	private TextMesh _TextMesh;
	private bool makeCall = false;

	public void SetTicker(float val)
	{
		this.Ticker = val;
		// Only a countdown started here sets makeCall, so the refresh below fires once per
		// SetTicker call and never for the default Ticker of 0.
		makeCall = true;
	}

	// Use this for initialization
	void Start () 
	{
		_TextMesh = GetComponent< TextMesh >();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Ticker > 0)
		{
			Ticker -= Time.deltaTime;
			// The cast truncates, and seconds are not zero-padded: 125.7 shows "2:5". On the frame
			// Ticker drops below zero, it shows "0:0".
			int sec = (int)Ticker;
			
			_TextMesh.text = string.Format("{0}:{1}", sec/60, sec%60);
		}
		else
		{
			if (makeCall)
			{
				if (TimerType == Type.HELI)
				{
					// The manager must be present in the scene. It re-selects the currently
					// selected helicopter so the store view updates.
					FindObjectOfType< StoreUIManager >().SelectHeli(FindObjectOfType< StoreUIManager >().SelectedHeli);
				}
				else if (TimerType == Type.CANNON)
				{
					FindObjectOfType< WorkshopUIManager >().SetcannonAttributes();
				}
				else if (TimerType == Type.MISSLE)
				{
					FindObjectOfType< WorkshopUIManager >().SetRocketAttributes();
				}
				else if (TimerType == Type.BOMB)
				{
					FindObjectOfType< WorkshopUIManager >().SetBombAttributes();
				}
				
				// Cleared after the call so later frames with Ticker ≤ 0 do nothing.
				makeCall = false;
			}
		}
	}
}
