/*
 * Holds the buff tuning tables as static arrays. The first Init call stores them, and every later
 * call is ignored.
 */
using UnityEngine;

public class BuffAttributes {

	public static float[] burningDamage;
	public static float[] burningDuration;
	public static float[] frozenSpeedReduce;
	public static float[] frozenDuration;
	public static float[] sleepDuration;

	static bool hasInited = false;

	public static void Init(float[] _burningDamage,
	                        float[] _burningDuration,
	                        float[] _frozenSpeedReduce,
	                        float[] _frozenDuration,
	                        float[] _sleepDuration) {

		// The arrays are stored by reference, so later changes to the caller's arrays show through
		// here.
		if (!hasInited) {
			burningDamage = _burningDamage;
			burningDuration = _burningDuration;
			frozenSpeedReduce = _frozenSpeedReduce;
			frozenDuration = _frozenDuration;
			sleepDuration = _sleepDuration;
			hasInited = true;
		}
	}
}
