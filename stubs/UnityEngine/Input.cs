// Stand-in for the Unity engine's Input: keys held with Host.HoldKey.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Host.heldKeys.Contains(key);
		}
	}
}
