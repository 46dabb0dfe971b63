/// <summary>
/// Open parameters for ChoosePurchaseMenu: text, both prices and one callback per currency.
/// </summary>
public class ChoosePurchaseMenuParams : Window2Params
{
	public string text;
	public int coinPrice;
	public int gemPrice;
	public AlertMenu.ClickAction yesCoinsFunc;
	public AlertMenu.ClickAction yesGemsFunc;
}
