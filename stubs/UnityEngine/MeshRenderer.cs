// Stand-in for the Unity engine's MeshRenderer: keeps its material; nothing is drawn.
namespace UnityEngine
{
	public class MeshRenderer : Component
	{
		public Material sharedMaterial;
	}
}
