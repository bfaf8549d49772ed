// Stand-in for UnityEngine.AndroidJavaObject: a Java object that is not there; calls do nothing and results are defaults
// (another stand-in object where an AndroidJavaObject or AndroidJavaClass is asked for). Runnables passed in are not run.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		// The Java class name, for reading in a debugger.
		public override string ToString()
		{
			return "AndroidJavaObject(" + m_ClassName + ")";
		}

		internal static T Result<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaClass))
			{
				return (T)(object)new AndroidJavaClass(member);
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(member);
			}
			return default(T);
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Result<T>(methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			return Result<T>(fieldName);
		}

		public void Dispose()
		{
		}
	}
}
