/*
 * Starts a purchase of productId on each click of its input element, listening only while enabled;
 * Program assigns these ids, such as gems0.
 */
using UnityEngine;

public class BuyGemsButton : MonoBehaviour
{
	public InputElement inputElement;
	public string productId;

	void OnEnable()
	{
		inputElement.inputAction += OnInputAction;
	}

	void OnDisable()
	{
		inputElement.inputAction -= OnInputAction;
	}

	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.CLICK)
		{
			PurchaseManager.PurchaseProduct(productId);
		}
	}
}
