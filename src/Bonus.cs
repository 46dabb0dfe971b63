/// <summary>
/// A bonus and its remaining turns; GamePlayer.DecrementBonuses removes it once turnsLeft reaches
/// 0.
/// </summary>
public class Bonus
{
	public BonusType type;
	public int turnsLeft;
}
