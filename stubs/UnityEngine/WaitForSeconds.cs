// Stand-in for the Unity engine's WaitForSeconds: a coroutine waits this many simulated seconds.
namespace UnityEngine
{
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
