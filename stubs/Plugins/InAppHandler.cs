// Stand-in for the game's in-app billing (not a real store): a purchase request is logged with
// Debug.Log and kept in InAppHandler.Calls, and always answered unpaid: nothing is ever granted.
using System.Collections.Generic;
using UnityEngine;

public static class InAppHandler {
	public enum Currency { GOLD, CASH }

	public static List<string> Calls = new List<string>();

	public static void PurchaseCurrency(int amount, Currency currency)
	{
		string call = "PurchaseCurrency(" + amount + ", " + currency + ")";
		Calls.Add(call);
		Debug.Log("InAppHandler: " + call + " (stand-in: unpaid, nothing granted)");
	}
}
