/*
 * Shows the new rating and its signed change: 1200 to 1185 shows -15, and no change shows +0.
 */
using UnityEngine;

public class GamenetMultiGameOverReg : MonoBehaviour
{
	public tk2dTextMesh ratingLabel;
	public tk2dTextMesh changeLabel;
	
	public void Populate(int oldRating, int newRating)
	{
		int change = newRating - oldRating;
		
		ratingLabel.text = newRating.ToString();
		ratingLabel.Commit();
		
		changeLabel.text = (change >= 0 ? "+" : "") + change;
		changeLabel.Commit();
	}
}
