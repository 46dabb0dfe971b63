/// <summary>
/// Per-monkey settings read from JSON: character id, customise version and message, and coin and
/// gem costs; missing keys leave the field defaults.
/// </summary>
public class BMonkeySettings : IJSONEntity
{
	public int characterId;
	public int customiseVersion;
	public string customiseMessage = string.Empty;
	public int coinCost;
	public int gemCost;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get<int>("characterId", ref characterId);
		json.Get<int>("customiseVersion", ref customiseVersion);
		json.Get<string>("customiseMessage", ref customiseMessage);
		json.Get<int>("coinCost", ref coinCost);
		json.Get<int>("gemCost", ref gemCost);
	}
}
