// Stand-in for UnityEngine.AndroidJavaClass: a Java class that is not there; its static calls do nothing (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
