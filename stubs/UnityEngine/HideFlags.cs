// Stand-in for the Unity engine's HideFlags.
namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideInInspector = 2
	}
}
