/*
 * World units per screen pixel for an orthographic camera: size 5 at 640 pixels high gives 10/640.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class InputCamera : MonoBehaviour
{
	public float pixelToWorldUnits { get { return camera.orthographicSize * 2f / Screen.height; } }
}
