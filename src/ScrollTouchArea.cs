/*
 * Turns drags on the element into scrolling. While touching, the area is anchored and moved
 * opposite to the input's movement; on release or cancel it is freed with vertical momentum.
 */
using UnityEngine;

[RequireComponent(typeof(InputElement))]
[RequireComponent(typeof(ScrollArea))]
public class ScrollTouchArea : MonoBehaviour
{
	public InputElement inputElement { get { return GetComponent<InputElement>(); } }
	public ScrollArea scrollArea { get { return GetComponent<ScrollArea>(); } }

	private Vector3 worldStartPoint;


	// SUBSCRIBE TO INPUT
	void OnEnable()
	{
		inputElement.inputAction += HandleInputAction;
	}

	// UNSUBSCRIBE FROM INPUT
	void OnDisable()
	{
		inputElement.inputAction -= HandleInputAction;
	}

	// HANDLE INPUT
	void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		if (action == InputElement.InputAction.UP
			|| action == InputElement.InputAction.CANCELLED)
		{
			scrollArea.isAnchored = false;
			// Only vertical speed carries over: a delta y of 50 gives momentum -0.1.
			scrollArea.momentumY = -input.DeltaMovement().y * 0.002f;
		}
		else
		{
			scrollArea.isAnchored = true;
			// Pixel movement is converted to world units and then halved.
			scrollArea.ScrollBy(
				input.GetInputCamera().pixelToWorldUnits * -input.DeltaMovement().x * 0.5f,
				input.GetInputCamera().pixelToWorldUnits * -input.DeltaMovement().y * 0.5f
			);
		}
	}
}
