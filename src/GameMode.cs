/// <summary>
/// How a game is run: LOCAL, SERVER or SINGLE.
/// </summary>
public enum GameMode
{
	LOCAL,
	SERVER,
	SINGLE
}
