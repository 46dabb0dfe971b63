/*
 * Loads monkey settings, AI levels and the wardrobe's animation items from the Jungle text
 * resource at Awake, and maps XP to levels.
 */
using UnityEngine;

public class Jungle : MonoBehaviour
{
	private static Jungle instance;

	public bool isFullyLoaded = true;
	public bool isNewCharacterDataAvailable;

	public AILevel[] aiLevels;
	public BMonkeySettings[] allMonkeySettings;
	public Wardrobe wardrobe;

	public static Jungle GetInstance()
	{
		if(instance == null)
		{
			instance = new GameObject("Jungle").AddComponent<Jungle>();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
		JSONWrapper json = new JSONWrapper(((TextAsset)Resources.Load("Jungle")).text);
		allMonkeySettings = json.GetList<BMonkeySettings>("monkeys");
		aiLevels = json.GetList<AILevel>("aiLevels");
		wardrobe = new Wardrobe(json.GetList<AnimationItem>("animationItems"));
	}

	// Level n starts at xpLevels[n - 1].xpRequired; the first level is 1.
	public int GetXPLevel(int xp)
	{
		XPLevel[] xpLevels = GameSettings.instance.definition.xpLevels;
		int level = 1;
		// With thresholds 0, 100 and 250, xp 120 passes index 1 and stops at index 2, giving level
		// 2; the level never exceeds the list length, and an empty list gives 1.
		while(level < xpLevels.Length && xp >= xpLevels[level].xpRequired)
		{
			level++;
		}
		return level;
	}
}
