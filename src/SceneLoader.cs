/*
 * Gives one shared object that loads scenes by name through Application.LoadLevel.
 */
using UnityEngine;

public class SceneLoader
{
	private static SceneLoader instance = new SceneLoader();

	public static SceneLoader GetInstance()
	{
		return instance;
	}

	public void LoadScene(string name)
	{
		Application.LoadLevel(name);
	}
}
