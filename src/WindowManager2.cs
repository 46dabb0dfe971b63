/*
 * Switches between the Window2 children of its object by name, with one current window at a time.
 * It remembers the previous window so OpenPrevious can go back. Every open request is dropped
 * while any child is busy opening or closing. On Start it waits a frame, then opens startWindow,
 * or GameModeSettings.overrideStartWindow if that names a child, clearing the override so it is
 * used only once.
 */
using System.Collections;
using UnityEngine;

public class WindowManager2 : MonoBehaviour
{
	public string startWindow;

	public Window2 currentWindow { get; private set; }

	private Window2 previousWindow;

	public static WindowManager2 GetInstance()
	{
		return GetInstance("WindowManager");
	}

	public static WindowManager2 GetInstance(string name)
	{
		// An unknown or inactive name gives null from GameObject.Find, and GetComponent then
		// throws.
		return GameObject.Find(name).GetComponent<WindowManager2>();
	}

	void Start()
	{
		StartCoroutine(OpenStartWindow());
	}

	// Waits a frame so that every window's Start has closed it first.
	private IEnumerator OpenStartWindow()
	{
		yield return null;
		string name = startWindow;
		if (!string.IsNullOrEmpty(GameModeSettings.overrideStartWindow) && transform.Find(GameModeSettings.overrideStartWindow) != null)
		{
			name = GameModeSettings.overrideStartWindow;
			GameModeSettings.overrideStartWindow = null;
		}
		if (!string.IsNullOrEmpty(name))
		{
			OpenWindow(name);
		}
	}

	public void OpenWindow(string name)
	{
		OpenWindow(name, null);
	}

	public void OpenWindow(string name, Window2Params parameters)
	{
		if (IsBusy())
			return;

		previousWindow = currentWindow;
		if (currentWindow != null)
		{
			currentWindow.Close();
		}
		currentWindow = transform.Find(name).GetComponent<Window2>();
		currentWindow.Open(parameters);
	}

	public void OpenWindowOverlay(string name, Window2Params parameters)
	{
		if (IsBusy())
			return;

		Window2 window = transform.Find(name).GetComponent<Window2>();
		if (window.enabled)
		{
			window.Close();
		}
		window.Open(parameters);
	}

	public void OpenPrevious()
	{
		// With no previous window this falls back to startWindow. Because OpenWindow stores the
		// window being left as previous, two calls in a row toggle between the same two windows.
		string name = previousWindow != null ? previousWindow.name : startWindow;
		if (!string.IsNullOrEmpty(name))
		{
			OpenWindow(name);
		}
	}

	public void GoToGemsMenu()
	{
		OpenWindow("GetGemsMenu");
	}

	public void CloseWindow(Window2 window)
	{
		window.Close();
		if (window == currentWindow)
		{
			// With currentWindow null, the next OpenWindow records null as previous, so a later
			// OpenPrevious goes to startWindow.
			currentWindow = null;
		}
	}

	private bool IsBusy()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Window2 window = transform.GetChild(i).GetComponent<Window2>();
			if (window != null && window.isBusy)
				return true;
		}
		return false;
	}
}
