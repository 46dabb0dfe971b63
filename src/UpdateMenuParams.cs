/// <summary>
/// Carries the callback that UpdateMenu runs after it has closed itself.
/// </summary>
public class UpdateMenuParams : Window2Params
{
	public AlertMenu.ClickAction finishedFunc;
}
