/*
 * On open, waits one frame and clears Jungle's isNewCharacterDataAvailable. It then closes itself
 * and calls finishedFunc, so the parameters must be UpdateMenuParams.
 */
using UnityEngine;
using System.Collections;

public class UpdateMenu : Window2
{
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		UpdateMenuParams param = (UpdateMenuParams)parameters;
		
		OnOpenComplete();
		yield return null;
		
		Jungle.GetInstance().isNewCharacterDataAvailable = false;
		
		CloseSelf();
		param.finishedFunc();
	}
}
