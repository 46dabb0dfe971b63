// Stand-in for the Gamenet network's overlay: logs that it was asked to open.
using UnityEngine;

namespace GamenetAPI
{
	public class GamenetOverlay
	{
		public static void Open()
		{
			Debug.Log("GamenetOverlay.Open");
		}
	}
}
