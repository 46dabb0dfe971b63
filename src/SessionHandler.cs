using System;

public class SessionHandler
{
	public static event Action onNewSession;
}
