/*
 * Keeps one MonkeyProfile per monkey setting in Jungle, and the selected monkey index in
 * PlayerPrefs.
 */
using UnityEngine;

public class BMGameSettings : MonoBehaviour
{
	private static BMGameSettings instance;

	private MonkeyProfile[] monkeys;

	public static BMGameSettings GetInstance()
	{
		if(instance == null)
		{
			instance = new GameObject("BMGameSettings").AddComponent<BMGameSettings>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
		// Needs Jungle loaded, because the profile count follows its monkey settings; creating
		// this first therefore also creates Jungle.
		monkeys = new MonkeyProfile[Jungle.GetInstance().allMonkeySettings.Length];
		for(int i = 0; i < monkeys.Length; i++)
		{
			monkeys[i] = new MonkeyProfile(i, i, 0);
		}
	}

	public int currentSelectedMonkey
	{
		get { return PlayerPrefs.GetInt("currentSelectedMonkey", 0); }
	}

	public void UpdateCurrentSelectedMonkey(int id)
	{
		PlayerPrefs.SetInt("currentSelectedMonkey", id);
	}

	public MonkeyProfile GetMonkey(int id)
	{
		return monkeys[id];
	}

	public MonkeyProfile GetCurrentMonkey()
	{
		// A stored index at or past the profile count throws here.
		return monkeys[currentSelectedMonkey];
	}

	public MonkeyProfile GetCurrentAvailableMonkey()
	{
		MonkeyProfile monkey = GetCurrentMonkey();
		// A locked selection falls back to profile 0.
		return monkey.isUnlocked ? monkey : monkeys[0];
	}
}
