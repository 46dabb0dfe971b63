/*
 * Tracks achievements in PlayerPrefs under "achievement" plus the enum name. Recording marks one
 * as pending, and ProcessRecordedAchievements reports each pending one once, by logging it and
 * marking it reported.
 */
using System;
using UnityEngine;

// Each achievement's pref: absent = not recorded, 0 = recorded, 1 = recorded and reported.
public class AchievementManager
{
	private static AchievementManager instance = new AchievementManager();

	public static AchievementManager GetInstance()
	{
		return instance;
	}

	public void RecordAchievement(AchievementType type)
	{
		if(!IsRecorded(type))
		{
			PlayerPrefs.SetInt("achievement" + type, 0);
		}
	}

	public bool IsRecorded(AchievementType type)
	{
		return PlayerPrefs.HasKey("achievement" + type);
	}

	public void ProcessRecordedAchievements()
	{
		foreach(AchievementType type in Enum.GetValues(typeof(AchievementType)))
		{
			// The -1 default keeps absent keys apart from pending ones.
			if(PlayerPrefs.GetInt("achievement" + type, -1) == 0)
			{
				Debug.Log("Achievement reported: " + type);
				PlayerPrefs.SetInt("achievement" + type, 1);
			}
		}
	}
}
