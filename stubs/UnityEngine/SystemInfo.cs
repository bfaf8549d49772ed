// Stand-in for UnityEngine.SystemInfo: a plausible mid-range Android phone.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int systemMemorySize
		{
			get { return 2048; }
		}

		public static string deviceUniqueIdentifier
		{
			get { return "stand-in-device-0001"; }
		}

		public static string deviceModel
		{
			get { return "Stand-in Android phone"; }
		}
	}
}
