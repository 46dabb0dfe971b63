/// <summary>
/// Open parameters for AlertMenu; with a null yesFunc, clicks only close it.
/// </summary>
public class AlertMenuParams : Window2Params
{
	public string text;
	public AlertMenuButtonConfig buttonConfig;
	public AlertMenu.ClickAction yesFunc;
}
