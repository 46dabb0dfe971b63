/*
 * Grants dailyBonusCoins and shows an alert at most once per UTC calendar day.
 */
using System;
using UnityEngine;

public class DailyBonusManager
{
	public static void CheckForDailyBonus()
	{
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		if(PlayerPrefs.GetString("dailyBonusDay", string.Empty) == today)
		{
			return;
		}
		// The day is stored before the grant, so a second call on the same day returns early.
		PlayerPrefs.SetString("dailyBonusDay", today);

		int amount = GameSettings.instance.definition.dailyBonusCoins;
		PlayerProfile.GetInstance().coins.AddAmount(amount);
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams(){ text = "Daily bonus: " + amount + " coins!" });
	}
}
