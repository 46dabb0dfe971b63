/*
 * Scene controller for the monkey cave: it steps through the selected monkey, unlocks monkeys and
 * resets their outfits from saved profiles.
 */
using UnityEngine;

public class Cave : MonoBehaviour
{
	public GameObject[] monkeyLocks;
	public BMonkey[] monkeys;
	
	private static Cave instance;
	
	public static Cave GetInstance()
	{
		if (instance == null)
			instance = new GameObject("Cave").AddComponent<Cave>();
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}
	
	public void ChangeCamera(int dir)
	{
		int id = BMGameSettings.GetInstance().currentSelectedMonkey + dir;
		// The selection stays within 0 to 4: from 4, dir 1 gives 5 and nothing changes.
		if (id < 0 || id > 4)
			return;
		
		BMGameSettings.GetInstance().UpdateCurrentSelectedMonkey(id);
		
		// Only MainMenu and MainLiteMenu refresh their arrows and details; any other current
		// window is left alone.
		Window2 menu = WindowManager2.GetInstance().currentWindow;
		if (menu is MainMenu)
		{
			((MainMenu)menu).CheckValidArrows();
			((MainMenu)menu).ShowMonkeyDetails();
		}
		else if (menu is MainLiteMenu)
		{
			((MainLiteMenu)menu).CheckValidArrows();
			((MainLiteMenu)menu).ShowMonkeyDetails();
		}
	}
	
	public void GoToAchievements()
	{
		WindowManager2.GetInstance().OpenWindow("AchievementsMenu");
	}
	
	public void UnlockMonkey(int id)
	{
		monkeyLocks[id].SetActiveRecursively(false);
	}
	
	public void ResetToNormalOutfit()
	{
		for (int i = 0; i < monkeys.Length; i++)
		{
			// Needs monkeys to be no longer than the profiles in BMGameSettings.
			monkeys[i].charData = BMGameSettings.GetInstance().GetMonkey(i).GetCharData();
			monkeys[i].RefreshCharacter();
		}
	}
}
