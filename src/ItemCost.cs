/// <summary>
/// A cost type with no members.
/// </summary>
public class ItemCost
{
}
