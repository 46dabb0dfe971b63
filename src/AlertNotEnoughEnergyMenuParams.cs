/// <summary>
/// A yes/no alert whose yes opens GetEnergyMenu in the default window manager, after AlertMenu has
/// closed itself.
/// </summary>
public class AlertNotEnoughEnergyMenuParams : AlertMenuParams
{
	public AlertNotEnoughEnergyMenuParams()
	{
		text = "NOT ENOUGH ENERGY! GET MORE?";
		buttonConfig = AlertMenuButtonConfig.YESNO;
		yesFunc = OpenEnergyStore;
	}

	private void OpenEnergyStore()
	{
		WindowManager2.GetInstance().OpenWindow("GetEnergyMenu");
	}
}
