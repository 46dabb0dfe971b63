/// <summary>
/// Button layouts for AlertMenu: OK alone, or yes and no.
/// </summary>
public enum AlertMenuButtonConfig
{
	OK,
	YESNO
}
