/// <summary>
/// Reads an AI level from JSON; a missing intelligence key gives 0, which is TRAINING.
/// </summary>
public class AILevel : IJSONEntity
{
	public AIIntelligence intelligence;

	public void PopulateFromJSON(JSONWrapper json)
	{
		int level = 0;
		json.Get<int>("intelligence", ref level);
		intelligence = (AIIntelligence)level;
	}
}
