/*
 * Dispatches parameterless messages, by GameMessageType, to handlers added with addListener.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Messenger : MonoBehaviour
{
	private static Messenger instance;
	
	private Dictionary<GameMessageType, Action> listeners = new Dictionary<GameMessageType, Action>();
	
	static Messenger GetInstance ()
	{
		if (instance == null) instance = new GameObject("Messenger").AddComponent<Messenger>();
		return instance;
	}
	
	public static void addListener (GameMessageType type, Action handler)
	{
		Action current;
		GetInstance().listeners.TryGetValue(type, out current);
		// A missing entry leaves current null, and null plus a handler is that handler; adding the
		// same handler twice calls it twice.
		GetInstance().listeners[type] = current + handler;
	}
	
	public static void postMessage (GameMessageType type)
	{
		Action current;
		if (GetInstance().listeners.TryGetValue(type, out current) && current != null) current();
	}
}
