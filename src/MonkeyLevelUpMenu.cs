/*
 * Presents a leveled-up monkey: the monkey passed in the open parameters is reparented under a
 * holder, moved to the UI layer and made to celebrate repeatedly. Clicking OK closes the window,
 * then calls the optional callback.
 */
using UnityEngine;
using System.Collections;

public class MonkeyLevelUpMenu : Window2
{
	public InputElement okButton;
	public GameObject monkeyHolder;
	
	private MonkeyLevelUpMenuParams param;
	
	protected override void Enable()
	{
		okButton.inputAction += OnInputAction;
	}
	
	protected override void Disable()
	{
		okButton.inputAction -= OnInputAction;
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.CLICK && target == okButton)
		{
			CloseSelf();
			if (param.okFunc != null)
				param.okFunc();
		}
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (MonkeyLevelUpMenuParams)parameters;
		
		BMonkey monkey = param.monkey;
		// The local transform is reset so the monkey sits exactly at the holder's origin,
		// unrotated and at unit scale.
		monkey.transform.parent = monkeyHolder.transform;
		monkey.transform.localPosition = Vector3.zero;
		monkey.transform.localRotation = Quaternion.identity;
		monkey.transform.localScale = Vector3.one;
		monkey.SetToLayer("UI");
		
		StartCoroutine(DoMonkeyJump(monkey));
		
		OnOpenComplete();
		yield break;
	}
	
	private IEnumerator DoMonkeyJump(BMonkey monkey)
	{
		// Repeats until this component is disabled; one cycle is a celebration, polled each frame
		// until it ends, then a smile and a 3 second pause.
		while (enabled)
		{
			monkey.animManager.isReturnToIdle = true;
			monkey.DoSmallCelebrate(-1);
			while (monkey.animManager.isAnimating)
				yield return null;
			
			monkey.face.ChangeExpression(EyeType.DEFAULT, MouthType.SMILE);
			
			yield return new WaitForSeconds(3f);
		}
	}
}
