/*
 * Fills a monkey's info panel with its upper-cased name, its level or LOCKED, the next level or
 * TOP LEVEL, and a progress bar set to the given ratio.
 */
using UnityEngine;

public class MonkeyInfoPanel : MonoBehaviour
{
	public tk2dTextMesh nameLabel;
	public tk2dTextMesh levelLabel;
	public tk2dTextMesh nextLevelLabel;
	public ProgressSizing progressBar;
	
	// nextLevel is -2 at the top level, where there is no next threshold.
	public void UpdateInfo(bool isUnlocked, string monkeyName, int level, int nextLevel, float ratio)
	{
		nameLabel.text = monkeyName.ToUpper();
		nameLabel.Commit();
		
		levelLabel.text = isUnlocked ? "LEVEL " + level : "LOCKED";
		levelLabel.Commit();
		
		// Any nextLevel of zero or less shows TOP LEVEL, not only -2.
		nextLevelLabel.text = nextLevel > 0 ? "NEXT: LEVEL " + nextLevel : "TOP LEVEL";
		nextLevelLabel.Commit();
		
		progressBar.SetValue(ratio);
	}
}
