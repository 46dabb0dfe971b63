// Stand-in for the Tapjoy ads plugin: logs what it is asked.
using UnityEngine;

public class TapjoyManager
{
	private static TapjoyManager instance = new TapjoyManager();
	
	public static TapjoyManager GetInstance()
	{
		return instance;
	}
	
	public void ShowOffersWithCurrencyID(string currencyID, bool isSelectorVisible)
	{
		Debug.Log("Tapjoy.ShowOffersWithCurrencyID " + currencyID + " " + isSelectorVisible);
	}
	
	public void RewardAction(string actionID)
	{
		Debug.Log("Tapjoy.RewardAction " + actionID);
	}
	
	public void TriggerInitial()
	{
		Debug.Log("Tapjoy.TriggerInitial");
	}
}
