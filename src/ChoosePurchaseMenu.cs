/*
 * Offers one purchase payable in coins or gems, with its text, prices and callbacks taken from
 * ChoosePurchaseMenuParams. A pay button spends the player's currency and runs the matching
 * callback, while cancel just closes the window.
 */
using UnityEngine;
using System.Collections;

public class ChoosePurchaseMenu : Window2
{
	public tk2dTextMesh label;
	public UICurrencyText coinPriceText;
	public UICurrencyText gemPriceText;
	public InputElement coinsButton;
	public InputElement gemsButton;
	public InputElement cancelButton;
	
	private ChoosePurchaseMenuParams param;
	
	protected override void Enable()
	{
		coinsButton.inputAction += OnInputAction;
		gemsButton.inputAction += OnInputAction;
		cancelButton.inputAction += OnInputAction;
	}
	
	protected override void Disable()
	{
		coinsButton.inputAction -= OnInputAction;
		gemsButton.inputAction -= OnInputAction;
		cancelButton.inputAction -= OnInputAction;
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action != InputElement.InputAction.CLICK)
			return;
		
		if (target == coinsButton)
			Pay(PlayerProfile.GetInstance().coins, param.coinPrice, param.yesCoinsFunc, "NOT ENOUGH COINS!");
		else if (target == gemsButton)
			Pay(PlayerProfile.GetInstance().gems, param.gemPrice, param.yesGemsFunc, "NOT ENOUGH GEMS!");
		else if (target == cancelButton)
			CloseSelf();
	}
	
	void Pay(PlayerCurrency currency, int price, AlertMenu.ClickAction func, string notEnoughText)
	{
		// Short funds only change the label and keep the window open: 40 coins against a price of
		// 50 shows the not-enough text and spends nothing.
		if (currency.GetAmount() < price)
		{
			label.text = notEnoughText;
			label.Commit();
			return;
		}
		
		// Spends first, then closes, then runs the callback, in that order; a price of 0 always
		// passes.
		currency.AddAmount(-price);
		CloseSelf();
		func();
	}
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		param = (ChoosePurchaseMenuParams)parameters;
		
		label.text = param.text;
		label.Commit();
		coinPriceText.UpdateValue(param.coinPrice);
		gemPriceText.UpdateValue(param.gemPrice);
		
		OnOpenComplete();
		yield break;
	}
}
