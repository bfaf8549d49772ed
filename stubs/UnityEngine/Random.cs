// Stand-in for UnityEngine.Random: one shared xorshift128 generator, seeded with 0 at start so runs repeat.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		private static readonly object sync = new object();
		private static int currentSeed;
		private static uint s0, s1, s2, s3;

		static Random()
		{
			seed = 0;
		}

		// Setting the seed restarts the sequence.
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				lock (sync)
				{
					currentSeed = value;
					s0 = (uint)value;
					s1 = s0 * 1812433253u + 1u;
					s2 = s1 * 1812433253u + 1u;
					s3 = s2 * 1812433253u + 1u;
				}
			}
		}

		private static uint Next()
		{
			lock (sync)
			{
				uint t = s0 ^ (s0 << 11);
				s0 = s1;
				s1 = s2;
				s2 = s3;
				s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
				return s3;
			}
		}

		// 0..1, both ends included.
		public static float value
		{
			get { return (Next() & 0x7FFFFFu) / 8388607f; }
		}

		// Float range: both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// Int range: max excluded (unless min == max).
		public static int Range(int min, int max)
		{
			if (min < max)
				return min + (int)(Next() % (uint)(max - min));
			if (min > max)
				return min - (int)(Next() % (uint)(min - max));
			return min;
		}

		// A uniform point inside the circle of radius 1.
		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * 2f * Mathf.PI;
				float radius = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			}
		}
	}
}
