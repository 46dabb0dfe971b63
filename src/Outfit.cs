/*
 * Holds outfit data as a string; only Clear with raise set fires onUpdated, and LoadData never
 * does.
 */
using System;

public class Outfit
{
	public event Action onUpdated;

	private string data = string.Empty;

	public void Clear(bool raise)
	{
		data = string.Empty;
		if(raise && onUpdated != null) onUpdated();
	}

	public void LoadData(string data)
	{
		this.data = data;
	}

	public string GetData()
	{
		return data;
	}
}
