/*
 * While not anchored, moves by momentumY each frame and keeps 90% of it, so 10 becomes 9, then
 * 8.1, and coasts to a stop.
 */
using UnityEngine;

public class ScrollArea : MonoBehaviour
{
	public bool isAnchored;
	public float momentumY;

	public void ScrollBy(float dx, float dy)
	{
		transform.localPosition = transform.localPosition + new Vector3(dx, dy, 0f);
	}

	void Update()
	{
		if (!isAnchored)
		{
			ScrollBy(0f, momentumY);
			momentumY *= 0.9f;
		}
	}
}
