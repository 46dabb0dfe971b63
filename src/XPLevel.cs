/// <summary>
/// Holds one level's xpRequired, read from the JSON key of the same name.
/// </summary>
public class XPLevel : IJSONEntity
{
	public int xpRequired;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get<int>("xpRequired", ref xpRequired);
	}
}
