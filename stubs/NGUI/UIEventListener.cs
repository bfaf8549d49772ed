// Stand-in for the NGUI UI library: UIEventListener, which turns NGUI event messages into delegate calls.
using UnityEngine;

/// <summary>
/// Unlike NGUI's class, this stub has no static Get and relays no hover, select, scroll, drop or
/// key events.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public ObjectDelegate onDragOver;
	public ObjectDelegate onDragOut;
	public VoidDelegate onDragEnd;

	void OnClick()
	{
		if(onClick != null && UICamera.CanReceive(gameObject))
		{
			onClick(gameObject);
		}
	}

	void OnPress(bool isPressed)
	{
		if(onPress != null && UICamera.CanReceive(gameObject))
		{
			onPress(gameObject, isPressed);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if(onDrag != null && UICamera.CanReceive(gameObject))
		{
			onDrag(gameObject, delta);
		}
	}

	void OnDragOver(GameObject draggedObject)
	{
		if(onDragOver != null && UICamera.CanReceive(gameObject))
		{
			onDragOver(gameObject, draggedObject);
		}
	}

	void OnDragOut(GameObject draggedObject)
	{
		if(onDragOut != null && UICamera.CanReceive(gameObject))
		{
			onDragOut(gameObject, draggedObject);
		}
	}

	void OnDragEnd()
	{
		if(onDragEnd != null && UICamera.CanReceive(gameObject))
		{
			onDragEnd(gameObject);
		}
	}
}
