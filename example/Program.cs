/*
 * Builds the Cave menu scene from components, then drives it from standard input until a level
 * load is requested or input ends. Main lays out the singletons and two window managers, main and
 * alerts. It names the store buttons and registers the matching product ids, then steps half a
 * second twice. Each later input line is either escape or the name of an element in an open
 * window, and StepHalfSecond advances time after each one and logs the open windows. OpenWindows,
 * FindElement and Find read both manager fields, so Main must set them first.
 */
using System;
using UnityEngine;

// Plays Unity's part for the "Cave" menu scene: lays it out, steps frames and delivers the taps read from standard input.
public static class Program
{
	/// <summary>
	/// Windows with no behaviour of their own, added under main as plain Window2 components.
	/// </summary>
	static readonly string[] plainWindows = { "SinglePlayerChallengeMenu", "MultiplayerMenu", "OptionsMenu", "CustomiseMenu", "AchievementsMenu" };
	static WindowManager2 main;
	static WindowManager2 alerts;

	public static void Main(string[] args)
	{
		// Full unless the first argument is exactly lite; no arguments also means full.
		bool full = args.Length == 0 || args[0] != "lite";
		Debug.Log("Scene Cave, " + (full ? "full" : "lite") + " edition");

		Host.Layout<Jungle>("Jungle", 0).isFullyLoaded = full;
		Host.Layout<BonusManager>("BonusManager", 0);
		Host.Layout<SessionHandler>("SessionHandler", 0);
		Host.Layout<Cave>("Cave", 5);

		main = Host.Layout<WindowManager2>("WindowManager", 0);
		main.startWindow = full ? "MainMenu" : "MainLiteMenu";
		// Only the full edition's MainMenu gets a tk2dSprite on its gamenet button, with two
		// sprite names.
		if (full) AddWindow<MainMenu>(main, "MainMenu").gamenetButton.gameObject.AddComponent<tk2dSprite>().spriteNames = new string[] { "GamenetIcon", "GamenetIconBGDisabled" };
		else AddWindow<MainLiteMenu>(main, "MainLiteMenu");
		// AddStore names each store's buttons by index, giving the ids that PurchaseManager.Init
		// registers below.
		AddStore(AddWindow<GetEnergyMenu>(main, "GetEnergyMenu").buyButtons, "energy");
		AddStore(AddWindow<GetGemsMenu>(main, "GetGemsMenu").buyButtons, "gems");
		AddWindow<GetGemsSoonMenu>(main, "GetGemsSoonMenu");
		foreach (string name in plainWindows) AddWindow<Window2>(main, name);

		alerts = Host.Layout<WindowManager2>("Alerts", 0);
		AddWindow<AlertMenu>(alerts, "AlertMenu");
		AddWindow<ChoosePurchaseMenu>(alerts, "ChoosePurchaseMenu");
		AddWindow<AlertMenu>(alerts, "AlertNotEnoughEnergyMenu");
		AddWindow<UpdateMenu>(alerts, "UpdateMenu");

		PurchaseManager.Init(new string[] { "energy0", "energy1", "energy2", "gems0", "gems1", "gems2" });

		StepHalfSecond();
		StepHalfSecond();
		string line;
		// Reading stops at end of input or once a level load has been requested.
		while (Application.loadedLevelName == string.Empty && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Debug.Log("> " + line);
			if (line == "escape")
			{
				// Escape is held across half a second of frames, then released.
				Host.HoldKey(KeyCode.Escape, true);
				StepHalfSecond();
				Host.HoldKey(KeyCode.Escape, false);
				continue;
			}
			InputElement element = FindElement(line);
			if (element == null)
			{
				Debug.Log("No element " + line + " in the open windows");
				continue;
			}
			// A tap is DOWN, UP, CLICK at the element's position, with no movement and no input
			// camera.
			foreach (InputElement.InputAction action in new InputElement.InputAction[] { InputElement.InputAction.DOWN, InputElement.InputAction.UP, InputElement.InputAction.CLICK })
				element.SendAction(action, new TouchInput(element.transform.position, Vector2.zero, null));
			StepHalfSecond();
		}
		if (Application.loadedLevelName != string.Empty)
			Debug.Log("Scene " + Application.loadedLevelName + " is not part of this example");
	}

	static T AddWindow<T>(WindowManager2 manager, string name) where T : Window2
	{
		T window = Host.Layout<T>(name, 3);
		window.transform.parent = manager.transform;
		return window;
	}

	static void AddStore(BuyGemsButton[] buttons, string product)
	{
		// With product gems and three buttons, the ids are gems0, gems1 and gems2.
		for (int i = 0; i < buttons.Length; i++) buttons[i].productId = product + i;
	}

	static void StepHalfSecond()
	{
		// Ten steps of 0.05 seconds make half a second.
		for (int i = 0; i < 10; i++) Host.Step(0.05f);
		string open = "Open windows:";
		foreach (Window2 window in OpenWindows()) open += " " + window.name;
		Debug.Log(open);
	}

	static System.Collections.Generic.List<Window2> OpenWindows()
	{
		System.Collections.Generic.List<Window2> open = new System.Collections.Generic.List<Window2>();
		foreach (WindowManager2 manager in new WindowManager2[] { main, alerts })
			for (int i = 0; i < manager.transform.childCount; i++)
			{
				// Every child of a manager must carry a Window2, and an enabled one counts as
				// open.
				Window2 window = manager.transform.GetChild(i).GetComponent<Window2>();
				if (window.enabled) open.Add(window);
			}
		return open;
	}

	static InputElement FindElement(string name)
	{
		// Main's windows are searched before alerts', and the first match wins.
		foreach (Window2 window in OpenWindows())
		{
			InputElement element = Find(window.transform, name);
			if (element != null) return element;
		}
		return null;
	}

	static InputElement Find(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (!child.gameObject.active) continue;
			// A matching child without its own InputElement hands over to a descendant named
			// inputElement; inactive children and everything under them are skipped.
			InputElement element = child.name == name ? child.GetComponent<InputElement>() ?? Find(child, "inputElement") : Find(child, name);
			if (element != null) return element;
		}
		return null;
	}
}
