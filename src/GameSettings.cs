/*
 * Holds the GameSettingsDefinition parsed from the GameSettings text resource, and the time it was
 * last read.
 */
using System;
using UnityEngine;

public class GameSettings : MonoBehaviour
{
	public static event Action gameSettingsUpdated;

	private static GameSettings _instance;

	public GameSettingsDefinition definition;

	private float lastUpdateTime;

	public static GameSettings instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("GameSettings").AddComponent<GameSettings>();
			}
			return _instance;
		}
	}

	public float secondsSinceLastUpdate
	{
		get { return Time.time - lastUpdateTime; }
	}

	void Awake()
	{
		_instance = this;
		ReadSettings();
	}

	public void RefreshGameSettings()
	{
		ReadSettings();
		if(gameSettingsUpdated != null) gameSettingsUpdated();
	}

	private void ReadSettings()
	{
		definition = new GameSettingsDefinition();
		definition.PopulateFromJSON(new JSONWrapper(((TextAsset)Resources.Load("GameSettings")).text));
		lastUpdateTime = Time.time;
	}
}
