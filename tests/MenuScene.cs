/*
 * Shared harness for the menu tests. It resets host and client state and redirects Console output
 * into log so tests can search logged calls. It lays out the Alerts and WindowManager objects with
 * their windows, and it simulates time and taps. Callers build Managers, add their own windows,
 * then call Start, which adds the main WindowManager2 and runs a second.
 */
using System;
using System.IO;
using UnityEngine;
using GamenetAPI;

// The scenes as the program lays them out: "WindowManager" and "Alerts" managers with their windows as children.
public static class MenuScene
{
	public static StringWriter log;
	
	public static void Reset()
	{
		Host.Reset();
		GamenetClientAPI.Reset();
		FacebookWrapper.signedIn = false;
		// Each reset installs a new writer, so log holds only output written since the last Reset.
		Console.SetOut(log = new StringWriter());
	}
	
	public static T Window<T>(GameObject manager, string name) where T : Window2
	{
		T window = Host.Layout<T>(name, 5);
		window.transform.parent = manager.transform;
		return window;
	}
	
	public static GameObject Managers(params string[] plainWindows)
	{
		GameObject alerts = new GameObject("Alerts");
		Window<AlertMenu>(alerts, "AlertMenu");
		Window<AlertMenu>(alerts, "AlertNotEnoughEnergyMenu");
		Window<ChoosePurchaseMenu>(alerts, "ChoosePurchaseMenu");
		Window<UpdateMenu>(alerts, "UpdateMenu");
		alerts.AddComponent<WindowManager2>();
		GameObject main = new GameObject("WindowManager");
		foreach (string name in plainWindows)
			new GameObject(name).AddComponent<Window2>().transform.parent = main.transform;
		return main;
	}
	
	public static void Start(GameObject main, string startWindow)
	{
		// The main manager is added only after its child windows exist; a null startWindow opens
		// nothing at start.
		main.AddComponent<WindowManager2>().startWindow = startWindow;
		Run(1);
	}
	
	public static void Run(float seconds)
	{
		// Steps of 0.1 s run until the total reaches seconds, so Run(1) is about 10 frames; float
		// accumulation can shift the count by one.
		for (float t = 0; t < seconds; t += 0.1f)
			Host.Step(0.1f);
	}
	
	public static void Tap(InputElement element)
	{
		// A tap sends DOWN, UP and CLICK at the origin, then runs a second so whatever it started
		// can finish.
		TouchInput touch = new TouchInput(Vector2.zero, Vector2.zero, null);
		element.SendAction(InputElement.InputAction.DOWN, touch);
		element.SendAction(InputElement.InputAction.UP, touch);
		element.SendAction(InputElement.InputAction.CLICK, touch);
		Run(1);
	}
	
	public static bool IsOpen(string manager, string window)
	{
		return GameObject.Find(manager).transform.Find(window).GetComponent<Window2>().enabled;
	}
	
	public static void SetAmount(PlayerCurrency currency, int amount)
	{
		// Sets an exact amount by adding the difference; holding 7 and wanting 0 adds −7.
		currency.AddAmount(amount - currency.GetAmount());
	}
}
