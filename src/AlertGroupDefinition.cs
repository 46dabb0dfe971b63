/// <summary>
/// A named alert text read from JSON; absent keys leave the empty defaults.
/// </summary>
public class AlertGroupDefinition : IJSONEntity
{
	public string name = string.Empty;
	public string text = string.Empty;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get<string>("name", ref name);
		json.Get<string>("text", ref text);
	}
}
