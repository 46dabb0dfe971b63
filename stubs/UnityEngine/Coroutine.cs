// Stand-in for the Unity engine's Coroutine: a running IEnumerator, advanced once a frame by Host.Step.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		private IEnumerator routine;
		private object waitingOn;
		private float secondsLeft;
		internal int frame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Advance(float deltaTime)
		{
			if (done || frame == Host.frame) return;
			frame = Host.frame;
			// Only destroying the owner ends the routine here; Unity also stops it when the
			// owner's GameObject is deactivated.
			if (owner.destroyed)
			{
				done = true;
				return;
			}
			Coroutine inner = waitingOn as Coroutine;
			if (inner != null && !inner.done) return;
			if (waitingOn is WaitForSeconds)
			{
				secondsLeft -= deltaTime;
				if (secondsLeft > 0f) return;
			}
			if (!routine.MoveNext())
			{
				done = true;
				return;
			}
			waitingOn = routine.Current;
			if (waitingOn is WaitForSeconds) secondsLeft = ((WaitForSeconds)waitingOn).seconds;
		}
	}
}
