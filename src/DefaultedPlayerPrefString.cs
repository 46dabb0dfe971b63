/*
 * A PlayerPrefs string with a default, read afresh on every access of current.
 */
using UnityEngine;

public class DefaultedPlayerPrefString
{
	private string key;
	private string defaultValue;

	public DefaultedPlayerPrefString(string key, string defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public string current
	{
		get { return PlayerPrefs.GetString(key, defaultValue); }
	}
}
