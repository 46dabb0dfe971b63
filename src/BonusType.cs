/// <summary>
/// The one Bonus kind, CLEANSE.
/// </summary>
public enum BonusType
{
	CLEANSE
}
