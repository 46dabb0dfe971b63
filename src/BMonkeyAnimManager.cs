/*
 * Tracks which animation is playing. Play marks it busy for the given seconds, then returns to
 * idling only when isReturnToIdle is set.
 */
using UnityEngine;
using System.Collections;

public class BMonkeyAnimManager : MonoBehaviour
{
	public bool isReturnToIdle;
	public bool isAnimating;
	public bool isIdling = true;
	public string currentAnim = "idle";
	
	public void DisableIdles ()
	{
		isIdling = false;
	}
	
	public IEnumerator Play (string anim, float seconds)
	{
		currentAnim = anim;
		isAnimating = true;
		isIdling = false;
		
		yield return new WaitForSeconds(seconds);
		
		isAnimating = false;
		isIdling = isReturnToIdle;
	}
}
