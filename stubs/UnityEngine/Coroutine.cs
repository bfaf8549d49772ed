// Stand-in for UnityEngine.Coroutine: a running IEnumerator stepped by the player loop.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Poll }

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;

		Wait wait;
		int resumeFrame;
		double resumeTime;
		Coroutine waitFor;
		Func<bool> pollDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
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
				case Wait.Seconds:
					return Time.frameCount >= resumeFrame && Time.timeD >= resumeTime - 1e-6;
				case Wait.Routine:
					return waitFor.done;
				case Wait.Poll:
					return Time.frameCount >= resumeFrame && pollDone();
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
			pollDone = null;
			if (yielded == null)
			{
				wait = Wait.NextFrame;
			}
			else if (yielded is WaitForSeconds)
			{
				wait = Wait.Seconds;
				resumeTime = Time.timeD + ((WaitForSeconds)yielded).seconds;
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
				// WWW and the like: wait until isDone; anything else waits one frame.
				PropertyInfo property = yielded.GetType().GetProperty("isDone");
				FieldInfo field = yielded.GetType().GetField("isDone");
				if (property != null && property.PropertyType == typeof(bool))
				{
					wait = Wait.Poll;
					pollDone = () => (bool)property.GetValue(yielded);
				}
				else if (field != null && field.FieldType == typeof(bool))
				{
					wait = Wait.Poll;
					pollDone = () => (bool)field.GetValue(yielded);
				}
				else
				{
					wait = Wait.NextFrame;
				}
			}
		}
	}
}
