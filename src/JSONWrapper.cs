/*
 * Wraps one System.Text.Json element and reads typed values, and lists of IJSONEntity objects,
 * from its properties.
 */
using System.Text.Json;

public class JSONWrapper
{
	private JsonElement root;

	public JSONWrapper(string json)
	{
		root = JsonSerializer.Deserialize<JsonElement>(json);
	}

	private JSONWrapper(JsonElement root)
	{
		this.root = root;
	}

	public bool Get<T>(string key, ref T value)
	{
		JsonElement element;
		if(!root.TryGetProperty(key, out element))
		{
			// A missing key leaves value untouched, and a value that does not fit T throws from
			// Deserialize.
			return false;
		}
		value = element.Deserialize<T>();
		return true;
	}

	public T[] GetList<T>(string key) where T : IJSONEntity, new()
	{
		JsonElement element;
		if(!root.TryGetProperty(key, out element))
		{
			return new T[0];
		}
		T[] list = new T[element.GetArrayLength()];
		for(int i = 0; i < list.Length; i++)
		{
			list[i] = new T();
			// Each array item gets its own wrapper, so nested entities read their own keys.
			list[i].PopulateFromJSON(new JSONWrapper(element[i]));
		}
		return list;
	}
}
