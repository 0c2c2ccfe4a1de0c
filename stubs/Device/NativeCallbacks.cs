// Stands in for the native side's callbacks: the chips the device's "tap for chips" feature has
// earned. A test or the example sets taps; marking them collected hands them out once.
using UnityEngine;

public class NativeCallbacks
{
	public static int taps;

	private static bool collected;

	public static int getTaps()
	{
		return taps;
	}

	public static bool tapsCollected
	{
		get { return collected; }
		set
		{
			collected = value;
			if (value)
			{
				Debug.Log("NativeCallbacks: " + taps + " taps collected");
				taps = 0;
			}
		}
	}
}
