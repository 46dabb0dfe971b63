/// <summary>
/// Adds a name, read from the JSON key "name" after the base fields.
/// </summary>
public class RawplotItemDefinition : RawplotItem
{
	public string name = string.Empty;

	public override void PopulateFromJSON(JSONWrapper json)
	{
		base.PopulateFromJSON(json);
		json.Get<string>("name", ref this.name);
	}
}
