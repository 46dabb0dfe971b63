/*
 * Shows a text alert with either an OK button or yes and no buttons, taking its text and callback
 * from AlertMenuParams when it opens. Any click other than no closes the window, then runs yesFunc
 * when one is set.
 */
using UnityEngine;
using System.Collections;

public class AlertMenu : Window2
{
	public delegate void ClickAction();
	
	public tk2dTextMesh label;
	public InputElement okButton;
	public InputElement yesButton;
	public InputElement noButton;
	
	private AlertMenuParams param;
	
	protected override void Enable()
	{
		okButton.inputAction += OnInputAction;
		yesButton.inputAction += OnInputAction;
		noButton.inputAction += OnInputAction;
	}
	
	protected override void Disable()
	{
		okButton.inputAction -= OnInputAction;
		yesButton.inputAction -= OnInputAction;
		noButton.inputAction -= OnInputAction;
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.CLICK)
		{
			// Closing comes before yesFunc, so a callback that opens another window runs with this
			// one already closed.
			CloseSelf();
			if (target != noButton && param.yesFunc != null)
				param.yesFunc();
		}
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (AlertMenuParams)parameters;
		
		label.text = param.text;
		label.Commit();
		
		bool isYesNo = param.buttonConfig == AlertMenuButtonConfig.YESNO;
		okButton.gameObject.SetActiveRecursively(!isYesNo);
		yesButton.gameObject.SetActiveRecursively(isYesNo);
		noButton.gameObject.SetActiveRecursively(isYesNo);
		
		// Opening completes at once, in the coroutine's first step.
		OnOpenComplete();
		yield break;
	}
}
