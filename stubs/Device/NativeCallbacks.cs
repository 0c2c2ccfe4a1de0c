// Stands in for the native side's callbacks: the chips the device's "tap for chips" feature has
// earned. A test or the example sets taps; marking them collected hands them out once.
using UnityEngine;

public class NativeCallbacks
{
	public static int taps;

	public static int getTaps()
	{
		return taps;
	}

	public static bool tapsCollected
	{
		set
		{
			if (value)
			{
				Debug.Log("NativeCallbacks: " + taps + " taps collected");
				taps = 0;
			}
		}
	}
}
