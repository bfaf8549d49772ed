// Stand-in for UnityEngine.Input: keys and touches as the host sets them.
//
// Host API (takes effect at the start of the next Frame):
//   Input.PressKey(key)            the key is down (GetKeyDown) in the next frame only.
//   Input.SetTouch(position, phase) sets touch 0 (fingerId 0) for the next frame. Later frames
//                                  without a call turn Began/Moved into Stationary; after Ended or
//                                  Canceled the touch is gone the frame after.
//   Input.ClearTouches()           removes the touch at once (no Ended phase).
// Mouse button 0 mirrors touch 0: down in the frame it began.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		static bool hasTouch;
		static Touch touch;
		static bool touchRequested;
		static Vector2 requestedPosition;
		static TouchPhase requestedPhase;

		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			touchRequested = true;
			requestedPosition = position;
			requestedPhase = phase;
		}

		public static void ClearTouches()
		{
			hasTouch = false;
			touchRequested = false;
		}

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();

			if (hasTouch)
			{
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					hasTouch = false;
				}
				else
				{
					touch.phase = TouchPhase.Stationary;
					touch.deltaPosition = Vector2.zero;
				}
			}
			if (touchRequested)
			{
				Vector2 previous = hasTouch ? touch.position : requestedPosition;
				touch = new Touch();
				touch.fingerId = 0;
				touch.position = requestedPosition;
				touch.deltaPosition = requestedPosition - previous;
				touch.deltaTime = (float)Time.FrameStep;
				touch.tapCount = 1;
				touch.phase = requestedPhase;
				hasTouch = true;
				touchRequested = false;
			}
		}

		internal static void Reset()
		{
			pressed.Clear();
			down.Clear();
			hasTouch = false;
			touchRequested = false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && hasTouch && touch.phase == TouchPhase.Began;
		}

		public static int touchCount
		{
			get { return hasTouch ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			if (!hasTouch || index != 0)
			{
				throw new System.ArgumentException("Index out of bounds.");
			}
			return touch;
		}
	}
}
