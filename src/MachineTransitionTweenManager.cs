using UnityEngine;

/// <summary>
/// Holds the point tiles are pushed away from when a machine is entered.
/// </summary>
public class MachineTransitionTweenManager : MonoSingleton<MachineTransitionTweenManager>
{
	public Transform pushAwayPoint;

	public Transform GetPushAwayPoint()
	{
		return pushAwayPoint != null ? pushAwayPoint : transform;
	}
}
