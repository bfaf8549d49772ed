/*
 * Turns NGUI press and drag events on this widget into a stick offset. The position is the touch
 * point minus the widget's screen-space center; it rotates a direction arrow and, while the map
 * object is active, is forwarded to the minimap. Start wires up the listener, and Show and Hide
 * toggle the panel and reset the active state.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour
{
	/**
	 * Editor parameters
	 */
	public Camera uiCamera;
	public Transform directionTr;
	public UISprite anchorSprite;
	public UIPanel uiJoyStick;
	
	/**
	 * Exposed parameters
	 */
	public Vector2 position;
	public int currentTouchID;
	public bool isInActiveState;

	
	private Vector2 centerPosition;

    public GameObject Map;
	
	void ButtonPress (GameObject go, bool isPressed)
	{
		if (isPressed && UICamera.currentTouch != null)
		{
			Vector3 sp = uiCamera.WorldToScreenPoint(transform.position);
			if (sp.z < 0)
			{
				// Flips the whole projected point, x and y included, when it lies behind the
				// camera.
				sp *= -1;
			}
			this.centerPosition = new Vector2(sp.x, sp.y);
			this.position = UICamera.currentTouch.pos - this.centerPosition;

            // Only move the minimap while it is shown.
            if(this.Map.activeSelf)
			    MapCon._instance.GetMove(this.position);

			this.isInActiveState = true;
			this.anchorSprite.enabled = true;
			this.currentTouchID = UICamera.currentTouchID;
			this.SetDirection();
		}
		else if (!isPressed)
		{
			// Release hides the anchor and sends a zero offset to the minimap, while position
			// keeps its last value.
			this.isInActiveState = false;
			this.anchorSprite.enabled = false;

            if (this.Map.activeSelf)
			    MapCon._instance.GetMove(Vector3.zero);
		}
	}

	void Drag (GameObject go, Vector2 delta)
	{
		if (UICamera.currentTouch != null)
		{
			// A drag that arrives without a registered press still sets the center before the
			// first offset is taken.
			if (!this.isInActiveState)
			{
				Vector3 sp = uiCamera.WorldToScreenPoint(transform.position);
				if (sp.z < 0)
				{
					sp *= -1;
				}
				this.centerPosition = new Vector2(sp.x, sp.y);
				this.isInActiveState = true;
				this.anchorSprite.enabled = true;
			}
			this.position = UICamera.currentTouch.pos - this.centerPosition;
			this.currentTouchID = UICamera.currentTouchID;
			this.SetDirection();

            if(this.Map.activeSelf)
			    MapCon._instance.GetMove(this.position);
		}
	}
	
	public void Hide ()
	{
		NGUITools.SetActive(uiJoyStick.gameObject, false);
		this.isInActiveState = false;
		this.anchorSprite.enabled = false;
	}
	
	private void SetDirection ()
	{
		// Vector2.Angle returns an unsigned angle from 0 to 180, so offsets to the right are
		// negated to rotate clockwise; a touch straight to the right gives -90.
		float angle = Vector2.Angle(this.position.normalized, Vector2.up);
		if (this.position.x > 0)
		{
			angle = -angle;
		}
		directionTr.localRotation = Quaternion.Euler(0, 0, angle);
	}
	
	public void Show ()
	{
		NGUITools.SetActive(uiJoyStick.gameObject, true);
		this.isInActiveState = false;
		this.anchorSprite.enabled = false;
		this.uiJoyStick.RebuildAllDrawCalls();
	}
	
	void Start ()
	{
		UIEventListener listener = this.GetComponent<UIEventListener>();
		listener.onDrag = new UIEventListener.VectorDelegate(this.Drag);
		listener.onPress = new UIEventListener.BoolDelegate(this.ButtonPress);
		this.isInActiveState = false;
		this.anchorSprite.enabled = false;
	}
}
