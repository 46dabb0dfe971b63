/*
 * Holds a campaign interaction's IDs, string and numeric parameters, URL and enabled flag, filled
 * from JSON and checked by IsValid.
 */
using System;

[Serializable]
public class RawplotItem : IJSONEntity
{
	/// <summary>
	/// -1 marks an unset ID, which IsValid rejects; interactionID works the same way.
	/// </summary>
	public int campaignID = -1;

	public int interactionID = -1;

	public string stringParamOne = string.Empty;

	public string stringParamTwo = string.Empty;

	public string stringParamThree = string.Empty;

	public string stringParamFour = string.Empty;

	public string stringParamFive = string.Empty;

	/// <summary>
	/// Numeric parameters are held as strings defaulting to "0" and are read from JSON as strings.
	/// </summary>
	public string intParamOne = "0";

	public string intParamTwo = "0";

	public string intParamThree = "0";

	public string intParamFour = "0";

	public string url = string.Empty;

	public bool enabled = true;

	/// <summary>
	/// True only when both IDs differ from -1 and enabled is set, e.g. campaignID 5 with
	/// interactionID -1 gives false.
	/// </summary>
	public bool IsValid()
	{
		return campaignID != -1 && interactionID != -1 && enabled;
	}

	public virtual void PopulateFromJSON(JSONWrapper json)
	{
		json.Get<int>("campaignID", ref this.campaignID);
		json.Get<int>("interactionID", ref this.interactionID);
		// JSON keys px1 to px5 fill the string parameters; px6 to px9 fill the numeric ones.
		json.Get<string>("px1", ref this.stringParamOne);
		json.Get<string>("px2", ref this.stringParamTwo);
		json.Get<string>("px3", ref this.stringParamThree);
		json.Get<string>("px4", ref this.stringParamFour);
		json.Get<string>("px5", ref this.stringParamFive);
		json.Get<string>("px6", ref this.intParamOne);
		json.Get<string>("px7", ref this.intParamTwo);
		json.Get<string>("px8", ref this.intParamThree);
		json.Get<string>("px9", ref this.intParamFour);
		json.Get<bool>("enabled", ref this.enabled);
		json.Get<string>("url", ref this.url);
	}
}
