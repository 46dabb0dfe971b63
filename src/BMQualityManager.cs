using UnityEngine;

// Quality is the engine's six-step setting (0 fastest .. 5 fantastic), kept in PlayerPrefs;
// the effect level is 0 (low) .. 2 (high).
public class BMQualityManager
{
	public static int GetLevel ()
	{
		return PlayerPrefs.GetInt("quality", 5);
	}
	
	public static int LevelFromQuality (int quality)
	{
		return quality / 2;
	}
}
