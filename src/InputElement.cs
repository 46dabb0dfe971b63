/*
 * A touchable element that forwards input actions to its inputAction subscribers.
 */
using UnityEngine;

public class InputElement : MonoBehaviour
{
	public enum InputAction
	{
		DOWN,
		MOVE,
		UP,
		CLICK,
		CANCELLED
	}

	public delegate void InputActionHandler(InputElement target, InputAction action, IInput input);

	public event InputActionHandler inputAction;

	public bool removeOnOut = true;

	// A hidden element cannot be touched.
	public void SendAction(InputAction action, IInput input)
	{
		// With no subscribers, the action is dropped as well.
		if (gameObject.active && inputAction != null)
		{
			inputAction(this, action, input);
		}
	}
}
