using UnityEngine;

/// <summary>
/// Player input in the game scene. The tutorial switches each kind of input on and off.
/// The joystick walks the player; a touch on the view is a tap (OnInputClick of the hand state)
/// when lifted soon, a hold (OnInputTouchStay*) when kept in place, and a drag turns the camera
/// (or the map camera while the map is open). The jump button jumps while it is down.
/// </summary>
public class InputHandler : MonoBehaviour
{
	/// <summary>
	/// The joystick offset in pixels that counts as full speed.
	/// </summary>
	public const float JOYSTICK_RADIUS = 100f;
	/// <summary>
	/// A touch kept this long without dragging starts a hold.
	/// </summary>
	public const float HOLD_TIME = 0.3f;
	/// <summary>
	/// A touch moved this many pixels from where it began is a drag.
	/// </summary>
	public const float DRAG_DISTANCE = 12f;

	public bool isRotatable = true;
	public bool isMovable = true;
	public bool isInteractable = true;
	public bool isDiggable = true;

	private bool isTouching;
	private bool isDragging;
	private bool isStaying;
	private bool isMockStaying;
	private Vector2 touchStart;
	private float touchStartTime;

	void Update()
	{
		UpdateMove();
		UpdateTouch();
		UpdateMockInput();
	}

	private EntityPlayer Player
	{
		get
		{
			return MonoInstance<World>.instance != null ? MonoInstance<World>.instance.player : null;
		}
	}

	private HandState CurrentHandState
	{
		get
		{
			World world = MonoInstance<World>.instance;
			return world != null && world.handHolder != null ? world.handHolder.state : null;
		}
	}

	private JoyStick GetJoyStick()
	{
		GameSceneController game = MonoInstance<GameSceneController>.instance;
		return game != null && game.uiPlaying != null ? game.uiPlaying.joyStick : null;
	}

	private bool IsMapOpen()
	{
		GameSceneController game = MonoInstance<GameSceneController>.instance;
		return game != null && game.uiMap != null && game.uiMap.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Touches act on the world only while the playing screen shows (no package, no map).
	/// </summary>
	private bool IsPlaying()
	{
		GameSceneController game = MonoInstance<GameSceneController>.instance;
		return game == null || game.uiPlaying == null || game.uiPlaying.gameObject.activeInHierarchy;
	}

	private void UpdateMove()
	{
		EntityPlayer player = Player;
		if (player == null)
		{
			return;
		}
		JoyStick joyStick = GetJoyStick();
		if (isMovable && !IsMapOpen() && joyStick != null && joyStick.isInActiveState)
		{
			Vector2 input = joyStick.position / JOYSTICK_RADIUS;
			player.moveInput = input.magnitude > 1f ? input.normalized : input;
		}
		else
		{
			player.moveInput = Vector2.zero;
		}
	}

	private void UpdateTouch()
	{
		if (Input.touchCount == 0)
		{
			if (isTouching)
			{
				EndTouch(touchStart, false);
			}
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			if (isTouching)
			{
				EndTouch(touchStart, false);
			}
			isTouching = true;
			isDragging = false;
			isStaying = false;
			touchStart = touch.position;
			touchStartTime = Time.time;
			return;
		}
		if (!isTouching)
		{
			return;
		}
		if (!isDragging && (touch.position - touchStart).magnitude > DRAG_DISTANCE)
		{
			isDragging = true;
		}
		if (isDragging && touch.deltaPosition != Vector2.zero)
		{
			Rotate(touch.deltaPosition);
		}
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			EndTouch(touch.position, touch.phase == TouchPhase.Ended);
			return;
		}
		UpdateHold(touch.position);
	}

	private void Rotate(Vector2 delta)
	{
		if (IsMapOpen())
		{
			if (MapCon._instance != null)
			{
				MapCon._instance.UpdateRotate(delta);
			}
		}
		else if (isRotatable && MonoInstance<CameraController>.instance != null)
		{
			MonoInstance<CameraController>.instance.UpdateRotate(delta);
		}
	}

	private void UpdateHold(Vector2 position)
	{
		HandState state = CurrentHandState;
		if (state == null || !IsPlaying() || (isDragging && !isStaying))
		{
			return;
		}
		if (!isStaying)
		{
			if (Time.time - touchStartTime < HOLD_TIME)
			{
				if (isDiggable)
				{
					state.OnInputTouchStayPre(position);
				}
				return;
			}
			if (!isDiggable)
			{
				return;
			}
			isStaying = true;
			state.OnInputTouchStayStart(position);
		}
		state.OnInputTouchStay(position);
	}

	/// <summary>
	/// A lifted touch ends a hold, or is a tap when it neither stayed nor dragged.
	/// </summary>
	private void EndTouch(Vector2 position, bool lifted)
	{
		HandState state = CurrentHandState;
		if (state != null)
		{
			if (isStaying)
			{
				state.OnInputTouchStayEnd(position);
			}
			else if (lifted && !isDragging && isInteractable && IsPlaying())
			{
				state.OnInputClick(position);
			}
			else
			{
				state.OnInputTouchStayEnd(position);
			}
		}
		isTouching = false;
		isDragging = false;
		isStaying = false;
	}

	/// <summary>
	/// The tutorial's played touch: held at its position until cancelled.
	/// </summary>
	private void UpdateMockInput()
	{
		TutorialManager tutorial = MonoInstance<TutorialManager>.instance;
		HandState state = CurrentHandState;
		if (tutorial == null || tutorial.mockInput == null || state == null)
		{
			return;
		}
		MockInput mock = tutorial.mockInput;
		if (mock.isStaying)
		{
			if (!isMockStaying)
			{
				isMockStaying = true;
				state.OnInputTouchStayStart(mock.stayPosition);
			}
			state.OnInputTouchStay(mock.stayPosition);
		}
		else if (isMockStaying)
		{
			isMockStaying = false;
			state.OnInputTouchStayEnd(mock.stayPosition);
		}
	}

	/// <summary>
	/// Jump button released over the button.
	/// </summary>
	public void OnBtUp()
	{
		SetJump(false);
	}

	public void OnBtDown(bool isPressed)
	{
		SetJump(isPressed);
	}

	public void OnBtCancel()
	{
		SetJump(false);
	}

	private void SetJump(bool isDown)
	{
		EntityPlayer player = Player;
		if (player != null)
		{
			player.jumpRequested = isDown && isMovable;
		}
	}
}
