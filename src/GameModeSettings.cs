/// <summary>
/// Static game mode, AI level and start window override, readable from any code.
/// </summary>
public class GameModeSettings
{
	public static GameMode mode;
	public static AILevel currentAILevel;
	public static string overrideStartWindow;
}
