// Stand-in for UnityEngine.Debug: writes each message as a line to the console and to EngineHost.onLog.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object gate = new object();

		static void Write(string line)
		{
			lock (gate)
			{
				Console.Out.WriteLine(line);
				EngineHost.RaiseLog(line);
			}
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			Write(Text(message));
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + Text(message));
		}

		/// <summary>
		/// Context is ignored; in Unity it links the message to that object.
		/// </summary>
		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			Write("Error: " + Text(message));
		}

		public static void LogException(Exception exception)
		{
			Write("Exception: " + exception);
		}
	}
}
