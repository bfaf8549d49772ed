// Stand-in for UnityEngine.MonoBehaviour: base of game scripts, with coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Messages.Find(GetType(), methodName, 0);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine(method.Invoke(this, null) as IEnumerator, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (!m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine, methodName);
			EngineHost.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in EngineHost.coroutines)
			{
				if (c.owner == this && c.routine == routine)
				{
					c.done = true;
				}
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this)
			{
				routine.done = true;
			}
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineHost.coroutines)
			{
				if (c.owner == this && c.methodName == methodName)
				{
					c.done = true;
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost.coroutines)
			{
				if (c.owner == this)
				{
					c.done = true;
				}
			}
		}

		// Calls the method after time seconds (game time), then every repeatRate seconds if > 0.
		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add(new EngineHost.InvokeCall(this, methodName, Time.timeD + time, repeatRate));
		}

		public void CancelInvoke()
		{
			CancelInvoke(null);
		}

		public void CancelInvoke(string methodName)
		{
			foreach (EngineHost.InvokeCall call in EngineHost.invokes)
			{
				if (call.owner == this && (methodName == null || call.methodName == methodName))
				{
					call.cancelled = true;
				}
			}
		}

		public bool IsInvoking()
		{
			return IsInvoking(null);
		}

		public bool IsInvoking(string methodName)
		{
			foreach (EngineHost.InvokeCall call in EngineHost.invokes)
			{
				if (!call.cancelled && call.owner == this && (methodName == null || call.methodName == methodName))
				{
					return true;
				}
			}
			return false;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
