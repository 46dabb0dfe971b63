/// <summary>
/// Message kinds that Messenger dispatches.
/// </summary>
public enum GameMessageType
{
	OnActionComplete
}
