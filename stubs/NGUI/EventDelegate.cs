// Stand-in for the NGUI UI library: EventDelegate, a callback kept in lists such as UIButton.onClick.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	private Callback mCallback;
	[SerializeField]
	private MonoBehaviour mTarget;
	[SerializeField]
	private string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	// The inspector form: a method without parameters on a script, found by name when executed.
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public bool Execute()
	{
		if(mCallback != null)
		{
			mCallback();
			return true;
		}
		if(mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			MethodInfo method = mTarget.GetType().GetMethod(mMethodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if(method != null)
			{
				method.Invoke(mTarget, null);
				return true;
			}
			Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
		}
		return false;
	}

	// Runs every delegate of the list in order; a callback may change the list while it runs.
	public static void Execute(List<EventDelegate> list)
	{
		if(list == null)
		{
			return;
		}
		foreach(EventDelegate del in list.ToArray())
		{
			if(del != null)
			{
				del.Execute();
			}
		}
	}
}
