// Stand-in for the Unity engine's LayerMask: the built-in layer names.
namespace UnityEngine
{
	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			if (layerName == "Default") return 0;
			if (layerName == "UI") return 5;
			return -1;
		}
	}
}
