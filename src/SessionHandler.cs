/*
 * Raises the static onNewSession event each time the app resumes from a pause.
 */
using System;

public class SessionHandler : StaticScript
{
	public static event Action onNewSession;

	void OnApplicationPause(bool paused)
	{
		if (!paused && onNewSession != null)
			onNewSession();
	}
}
