// Stand-in for UnityEngine.Coroutine: a running IEnumerator stepped by the player loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { NextFrame, EndOfFrame, Routine }

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;

		Wait wait;
		int resumeFrame;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done)
			{
				return false;
			}
			if (wait == Wait.EndOfFrame)
			{
				return endOfFrame && Time.frameCount >= resumeFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			switch (wait)
			{
				case Wait.Routine:
					return waitFor.done;
				default:
					return Time.frameCount >= resumeFrame;
			}
		}

		// Runs the routine to its next yield and decides what it waits for.
		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e);
				return;
			}
			if (!more || done)
			{
				done = true;
				return;
			}
			object yielded = routine.Current;
			resumeFrame = Time.frameCount + 1;
			waitFor = null;
			if (yielded == null)
			{
				wait = Wait.NextFrame;
			}
			else if (yielded is WaitForEndOfFrame)
			{
				wait = Wait.EndOfFrame;
				resumeFrame = EngineHost.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
			}
			else if (yielded is Coroutine || yielded is IEnumerator)
			{
				waitFor = yielded as Coroutine ?? owner.StartCoroutine((IEnumerator)yielded);
				wait = waitFor == null ? Wait.NextFrame : Wait.Routine;
			}
			else
			{
				// Anything else (a WWW, which is done at once) waits one frame.
				wait = Wait.NextFrame;
			}
		}
	}
}
