// Stand-in for the Unity engine's Application: logs what it is asked to open, quit or load.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = string.Empty;

		public static bool isPlaying
		{
			get { return true; }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}

		public static void LoadLevel(string name)
		{
			Debug.Log("Application.LoadLevel: " + name);
			loadedLevelName = name;
		}
	}
}
