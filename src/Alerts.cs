/// <summary>
/// Opens an alert group's text as an overlay AlertMenu in the Alerts manager.
/// </summary>
public class Alerts
{
	public static void TryTriggerAlert(AlertGroupDefinition alertGroup)
	{
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu", new AlertMenuParams(){ text = alertGroup.text });
	}
}
