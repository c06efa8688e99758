/*
 * Shows how much gold it costs to rush a running timer on a store button. Each frame it takes the
 * minutes left until the matching TimerPreference deadline, divides them by Constants.PerGoldTime
 * and rounds up.
 */
using UnityEngine;
using System;

public class CostUpdate : MonoBehaviour {

	public enum ButtonType
	{
		HELI,
		BOMB,
		CANNON, 
		MISSLE
	}

	public ButtonType _Type;

	private WorkshopUIManager _Workshop;
	private StoreUIManager _Store;

	private TextMesh _Text;

	private string format ="{0}";
	// Use this for initialization
	void Start () {

		_Workshop = FindObjectOfType<WorkshopUIManager>();
		_Store = FindObjectOfType<StoreUIManager>();
		TextMesh[] texts = GetComponentsInChildren<TextMesh>();

		foreach(TextMesh txt in texts)
		{
			// _Text stays null if no child TextMesh is named RushValue.
			if(txt.name.Equals("RushValue"))
			{
				_Text = txt;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_Type == ButtonType.HELI)
		{
			// Example: with 7.5 minutes left and PerGoldTime 5, 7.5 / 5 = 1.5, which rounds up to
			// 2. Once the deadline has passed, the result is zero or negative.
			int buy =  (int) Mathf.Ceil((float)((TimerPreference.HeliBuy.Subtract(DateTime.UtcNow).TotalSeconds)/60)/Constants.PerGoldTime);
			_Text.text = string.Format(format, buy);
		}
		else if(_Type == ButtonType.BOMB)
		{
			int bomb = (int)Mathf.Ceil((float)((TimerPreference.BombBuy.Subtract(DateTime.UtcNow).TotalSeconds)/60)/Constants.PerGoldTime);
			_Text.text = string.Format(format, bomb);
		}
		else if(_Type == ButtonType.MISSLE)
		{
			int missleValue = 0;

			// Missile and cannon buttons use the buy timer or the upgrade timer, depending on
			// whether the workshop's selected item can already be used.
			if(!TimerPreference.CanUseMissle((int)_Workshop._SelectedMissle))
			{
				missleValue =  (int) Mathf.Ceil((float)((TimerPreference.MissleBuy.Subtract(DateTime.UtcNow).TotalSeconds)/60)/Constants.PerGoldTime);
			}
			else
			{
				missleValue =  (int) Mathf.Ceil((float)((TimerPreference.MissleUpgrade.Subtract(DateTime.UtcNow).TotalSeconds)/60)/Constants.PerGoldTime);
			}

			_Text.text = string.Format(format, missleValue);
		}
		else
		{
			// Every type other than HELI, BOMB and MISSLE lands here, which leaves CANNON.
			int cannonValue = 0;
			
			if(!TimerPreference.CanUseCannon((int)_Workshop._SelectedCannon))
			{
				cannonValue =  (int) Mathf.Ceil((float)((TimerPreference.CannonBuy.Subtract(DateTime.UtcNow).TotalSeconds)/60)/Constants.PerGoldTime);
			}
			else
			{
				cannonValue =  (int) Mathf.Ceil((float)((TimerPreference.CannonUpgrade.Subtract(DateTime.UtcNow).TotalSeconds)/60)/Constants.PerGoldTime);
			}
			
			_Text.text = string.Format(format, cannonValue);
		}
	}
}
