// Stand-in for the Unity engine's Screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static bool fullScreen = true;
		public static int width = 1024;
		public static int height = 768;
	}
}
