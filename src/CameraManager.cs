/*
 * Remembers the camera's position at Awake and puts it back on ResetCamera; GetInstance creates
 * one on demand, and Awake sets instance.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	private static CameraManager instance;
	
	private Vector3 startPosition;
	
	void Awake ()
	{
		instance = this;
		startPosition = transform.position;
	}
	
	public static CameraManager GetInstance ()
	{
		if (instance == null) new GameObject("CameraManager").AddComponent<CameraManager>();
		return instance;
	}
	
	public void ResetCamera ()
	{
		transform.position = startPosition;
	}
}
