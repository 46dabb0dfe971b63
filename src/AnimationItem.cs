/// <summary>
/// A wardrobe animation entry, mapping an id to an animation name, read from JSON.
/// </summary>
public class AnimationItem : IJSONEntity
{
	public int id;
	public string animName = string.Empty;

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get<int>("id", ref id);
		json.Get<string>("animName", ref animName);
	}
}
