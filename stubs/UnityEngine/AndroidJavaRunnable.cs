// Stand-in for UnityEngine.AndroidJavaRunnable: the delegate handed to Java as a Runnable (the stand-in never runs it).
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();
}
