// Stands in for the deep-link plug-in: running its start-up handling again finds no link here; the
// request is logged.
using UnityEngine;

public class DeeplinkDelegate
{
	public static void SimulateStart(bool force)
	{
		Debug.Log("DeeplinkDelegate: start simulated, no deep link");
	}
}
