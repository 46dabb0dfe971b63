// Stand-in for the Unity engine's Quaternion: kept, not applied.
namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity
		{
			get { return new Quaternion() { w = 1f }; }
		}
	}
}
