// Stand-in for UnityEngine.SystemInfo: a plausible mid-range Android phone.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int systemMemorySize
		{
			get { return 2048; }
		}
	}
}
