/*
 * An IInput holding a position, a movement and an InputCamera, all fixed when it is built. Its
 * getters return them unchanged, so each instance is a snapshot.
 */
using UnityEngine;

public class TouchInput : IInput
{
	private Vector2 position;
	private Vector2 movement;
	private InputCamera inputCamera;

	public TouchInput(Vector2 position, Vector2 movement, InputCamera inputCamera)
	{
		this.position = position;
		this.movement = movement;
		this.inputCamera = inputCamera;
	}

	public Vector2 GetPosition()
	{
		return position;
	}

	public Vector2 DeltaMovement()
	{
		return movement;
	}

	public InputCamera GetInputCamera()
	{
		return inputCamera;
	}
}
