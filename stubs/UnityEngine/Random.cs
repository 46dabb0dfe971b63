// Stand-in for the Unity engine's Random.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}
}
