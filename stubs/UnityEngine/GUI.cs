// Stand-in for UnityEngine.GUI (IMGUI): draws nothing; Button returns true in the frame the host pressed it (PressButton).
namespace UnityEngine
{
	public class GUI
	{
		private static readonly object pressLock = new object();
		private static string pressedText;
		private static int pressedFrame = -1;

		/// <summary>Host API: the IMGUI button with this text reports a press in the next frame.</summary>
		public static void PressButton(string text)
		{
			lock (pressLock)
			{
				pressedText = text;
				pressedFrame = Time.frameCount + 1;
			}
		}

		/// <summary>Host API: true while a press waits for a button with its text (none took it).</summary>
		public static bool IsPressPending()
		{
			lock (pressLock)
			{
				return pressedText != null;
			}
		}

		public static bool Button(Rect position, string text)
		{
			lock (pressLock)
			{
				// One press is one click: the first matching button takes it.
				if (pressedFrame == Time.frameCount && pressedText == text)
				{
					pressedText = null;
					return true;
				}
				return false;
			}
		}
	}
}
