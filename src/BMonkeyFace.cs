/*
 * Holds the monkey's current eyes and mouth, plus at most one queued expression.
 */
using UnityEngine;

public class BMonkeyFace : MonoBehaviour
{
	public EyeType eyes;
	public MouthType mouth;
	
	private bool isQueued;
	private EyeType queuedEyes;
	private MouthType queuedMouth;
	
	public void ChangeExpression (EyeType eyes, MouthType mouth)
	{
		this.eyes = eyes;
		this.mouth = mouth;
	}
	
	// A queued expression shows when the next animation starts.
	public void QueueExpression (EyeType eyes, MouthType mouth)
	{
		queuedEyes = eyes;
		queuedMouth = mouth;
		isQueued = true;
	}
	
	public void ShowQueuedExpression ()
	{
		if (isQueued) ChangeExpression(queuedEyes, queuedMouth);
		// Clearing the flag makes a queued expression show only once, and a second QueueExpression
		// before then replaces the first.
		isQueued = false;
	}
}
