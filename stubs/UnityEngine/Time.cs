// Stand-in for UnityEngine.Time: game time that advances a fixed 1/30 s per frame, so runs repeat.
namespace UnityEngine
{
	public static class Time
	{
		internal const double FrameStep = 1.0 / 30.0;

		internal static double timeD;
		internal static double unscaledTimeD;
		static float frameDeltaTime = (float)FrameStep;
		static float scale = 1f;

		public static float time
		{
			get { return (float)timeD; }
		}

		public static float deltaTime
		{
			get { return frameDeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return (float)FrameStep; }
		}

		/// <summary>
		/// Counts fixed frame steps here, unaffected by timeScale; in Unity it is wall-clock time.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return (float)unscaledTimeD; }
		}

		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			frameCount++;
			frameDeltaTime = (float)(FrameStep * scale);
			timeD += FrameStep * scale;
			unscaledTimeD += FrameStep;
		}

		internal static void Reset()
		{
			timeD = 0;
			unscaledTimeD = 0;
			scale = 1f;
			frameDeltaTime = (float)FrameStep;
			frameCount = 0;
		}
	}
}
