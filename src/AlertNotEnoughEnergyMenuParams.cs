public class AlertNotEnoughEnergyMenuParams : AlertMenuParams
{
	public AlertNotEnoughEnergyMenuParams()
	{
		text = "NOT ENOUGH ENERGY! GET MORE?";
		buttonConfig = AlertMenuButtonConfig.YESNO;
	}
}
