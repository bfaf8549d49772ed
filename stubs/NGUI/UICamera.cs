// Stand-in for the NGUI UI library: UICamera, NGUI's event system. There is no ray casting here:
// the host names the object a touch is on, and these statics send the NGUI messages for it.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta
	}

	// One finger (or the mouse) on the screen.
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 totalDelta;
		// The object the touch went down on; it gets the release messages.
		public GameObject pressed;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	// Set while a touch's messages are being sent, null otherwise.
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;

	private static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

	// False when the object is inactive, its widget is not drawn, or its events are off (a
	// disabled collider or UIButton).
	public static bool CanReceive(GameObject go)
	{
		if(go == null || !go.activeInHierarchy)
		{
			return false;
		}
		UIWidget widget = go.GetComponent<UIWidget>();
		if(widget != null && !widget.enabled)
		{
			return false;
		}
		Collider col = go.GetComponent<Collider>();
		if(col != null && !col.enabled)
		{
			return false;
		}
		foreach(UIButton button in go.GetComponents<UIButton>())
		{
			if(button.blocksEvents)
			{
				return false;
			}
		}
		return true;
	}

	// Sends an NGUI message (OnClick, OnPress, OnDrag, ...) to every script on go.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if(CanReceive(go))
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Host: a touch goes down on go at screen position pos. Sends OnPress(true).
	public static void Press(GameObject go, Vector2 pos, int touchID = 0)
	{
		MouseOrTouch touch = new MouseOrTouch();
		touch.pos = pos;
		touch.pressed = go;
		touch.clickNotification = ClickNotification.BasedOnDelta;
		touches[touchID] = touch;
		Send(touchID, touch, "OnPress", true);
	}

	// Host: the touch lifts. Sends OnPress(false), then OnClick unless a script set
	// currentTouch.clickNotification to None.
	public static void Release(int touchID = 0)
	{
		MouseOrTouch touch;
		if(!touches.TryGetValue(touchID, out touch))
		{
			return;
		}
		touches.Remove(touchID);
		Send(touchID, touch, "OnPress", false);
		if(touch.clickNotification != ClickNotification.None)
		{
			Send(touchID, touch, "OnClick", null);
		}
	}

	// Host: the held touch moves to pos. Sends OnDrag(delta) to the object it went down on; false
	// when no touch is down.
	public static bool Drag(Vector2 pos, int touchID = 0)
	{
		MouseOrTouch touch;
		if(!touches.TryGetValue(touchID, out touch))
		{
			return false;
		}
		Vector2 delta = pos - touch.pos;
		touch.pos = pos;
		touch.totalDelta += delta;
		Send(touchID, touch, "OnDrag", delta);
		return true;
	}

	// Host: a tap on go (press and release where it went down).
	public static void Click(GameObject go, int touchID = 0)
	{
		Vector2 pos = Vector2.zero;
		MouseOrTouch last;
		if(touches.TryGetValue(touchID, out last))
		{
			pos = last.pos;
		}
		Press(go, pos, touchID);
		Release(touchID);
	}

	private static void Send(int touchID, MouseOrTouch touch, string funcName, object obj)
	{
		MouseOrTouch previousTouch = currentTouch;
		int previousID = currentTouchID;
		currentTouch = touch;
		currentTouchID = touchID;
		try
		{
			Notify(touch.pressed, funcName, obj);
		}
		finally
		{
			currentTouch = previousTouch;
			if(previousTouch != null)
			{
				currentTouchID = previousID;
			}
		}
	}
}
