/// <summary>
/// Monkey colours, from BROWN to BLUE.
/// </summary>
public enum MonkeyType
{
	BROWN,
	GOLDEN,
	SILVER,
	RED,
	BLUE
}
