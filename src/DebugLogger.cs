/*
 * Keeps every logged event string in order and also writes it to the Unity log; GetInstance
 * creates one on demand.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLogger : MonoBehaviour
{
	private static DebugLogger instance;
	
	public List<string> events = new List<string>();
	
	void Awake ()
	{
		instance = this;
	}
	
	public static DebugLogger GetInstance ()
	{
		if (instance == null) new GameObject("DebugLogger").AddComponent<DebugLogger>();
		return instance;
	}
	
	public void LogEvent (string s)
	{
		events.Add(s);
		Debug.Log(s);
	}
}
