/*
 * Keeps the player's name and the energy, gems and coins currencies on one object that code
 * reaches through GetInstance. GetInstance builds that object on the first call if none has woken
 * yet, and whichever PlayerProfile wakes last replaces the shared one. Energy above 99999 counts
 * as infinite. CheckQueuedSync only logs the three amounts, and only while logged in.
 */
using UnityEngine;
using GamenetAPI;

public class PlayerProfile : MonoBehaviour
{
	private static PlayerProfile instance;

	public string username = "PLAYER";

	public PlayerCurrency energy = new PlayerCurrency("energy", "ENERGY");
	public PlayerCurrency gems = new PlayerCurrency("gems", "GEMS");
	public PlayerCurrency coins = new PlayerCurrency("coins", "COINS");

	public static PlayerProfile GetInstance()
	{
		if(instance == null)
		{
			instance = new GameObject("PlayerProfile").AddComponent<PlayerProfile>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public bool IsInfiniteEnergy()
	{
		return energy.GetAmount() > 99999;
	}

	public void CheckQueuedSync()
	{
		if(GamenetClientAPI.instance.isLoggedIn)
		{
			Debug.Log("PlayerProfile sync: coins " + coins.GetAmount() + ", gems " + gems.GetAmount() + ", energy " + energy.GetAmount());
		}
	}
}
