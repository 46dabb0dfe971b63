/*
 * A currency amount stored in PlayerPrefs under its own key.
 */
using System;
using UnityEngine;

public class PlayerCurrency
{
	public event Action<int, int, bool> onUpdateAmount;

	public string tapjoyID;

	private string key;

	public PlayerCurrency(string key, string tapjoyID)
	{
		this.key = key;
		this.tapjoyID = tapjoyID;
	}

	public int GetAmount()
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public void AddAmount(int amount)
	{
		int oldAmount = GetAmount();
		PlayerPrefs.SetInt(key, oldAmount + amount);
		// Reports old and new amounts: 100 plus -30 stores 70 and sends (100, 70, false); the sum
		// is stored as it is, even below 0.
		if(onUpdateAmount != null) onUpdateAmount(oldAmount, oldAmount + amount, false);
	}
}
