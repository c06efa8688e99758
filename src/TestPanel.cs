using UnityEngine;

public class TestPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Adds 500 coins to the saved balance for testing.
	/// </summary>
	private void AddGold()
	{
		 PreferenceManager.addCoins(500);
	}

}
