/*
 * Carries a levelled-up monkey and an OK callback into a window.
 */
using UnityEngine;

public class MonkeyLevelUpMenuParams : Window2Params
{
	public BMonkey monkey;
	public AlertMenu.ClickAction okFunc;
}
