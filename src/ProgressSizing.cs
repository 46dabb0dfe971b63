/*
 * Shows a progress value by setting the object's x scale to it, keeping y and z.
 */
using UnityEngine;

public class ProgressSizing : MonoBehaviour
{
	public void SetValue(float value)
	{
		transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
	}
}
