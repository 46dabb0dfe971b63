// Stand-in for the Unity engine's Gizmos: editor drawing, nothing drawn.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
