/*
 * A pointer's position, its movement delta and its input camera.
 */
using UnityEngine;

public interface IInput
{
	Vector2 GetPosition();
	Vector2 DeltaMovement();
	InputCamera GetInputCamera();
}
