// Stand-in for UnityEngine.Screen: a 1280x720 phone screen at 320 dpi (the host may change the size).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;

		public static float dpi
		{
			get { return 320f; }
		}

		internal static void Reset()
		{
			width = 1280;
			height = 720;
		}
	}
}
