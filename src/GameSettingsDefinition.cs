/*
 * Game-wide settings parsed from JSON, with the wrapper kept so that GetRawplotItem can read
 * rawplotItems on demand.
 */
using System;

public class GameSettingsDefinition : IJSONEntity
{
	public string macFullyLoadedLink = string.Empty;
	public string macFullyLoadedGemsLabel = string.Empty;
	public bool tapJoyEnabled;
	public bool isMultiplayerEnabled = true;
	public string multiplayerDisableMessage = string.Empty;
	public int multiplayerLiteCount;
	public int dailyBonusCoins;
	public XPLevel[] xpLevels;
	public AlertGroupDefinition[] alertGroups;

	private JSONWrapper json;

	public void PopulateFromJSON(JSONWrapper json)
	{
		this.json = json;
		// A missing key leaves the field's default, so isMultiplayerEnabled stays true when
		// absent.
		json.Get<string>("macFullyLoadedLink", ref macFullyLoadedLink);
		json.Get<string>("macFullyLoadedGemsLabel", ref macFullyLoadedGemsLabel);
		json.Get<bool>("tapJoyEnabled", ref tapJoyEnabled);
		json.Get<bool>("isMultiplayerEnabled", ref isMultiplayerEnabled);
		json.Get<string>("multiplayerDisableMessage", ref multiplayerDisableMessage);
		json.Get<int>("multiplayerLiteCount", ref multiplayerLiteCount);
		json.Get<int>("dailyBonusCoins", ref dailyBonusCoins);
		// A missing list gives an empty array, not null.
		xpLevels = json.GetList<XPLevel>("xpLevels");
		alertGroups = json.GetList<AlertGroupDefinition>("alertGroups");
	}

	public bool GetAlert(ref AlertGroupDefinition alert, string name)
	{
		// The first group with that name wins; with no match, alert is left as passed in and false
		// is returned.
		AlertGroupDefinition found = Array.Find(alertGroups, a => a.name == name);
		if(found == null)
		{
			return false;
		}
		alert = found;
		return true;
	}

	// The definitions are read afresh on each call, so the caller's item is its own copy.
	public bool GetRawplotItem(ref RawplotItem item, string name)
	{
		RawplotItemDefinition found = Array.Find(json.GetList<RawplotItemDefinition>("rawplotItems"), r => r.name == name);
		// A definition that fails IsValid counts as not found.
		if(found == null || !found.IsValid())
		{
			return false;
		}
		item = found;
		return true;
	}
}
