using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a delay (scaled game time) on a persistent object, so the wait outlives the
/// caller's scene objects.
/// </summary>
public class AsyncExecution : MonoSingletonSelfGenerating<AsyncExecution>
{
	public void Async(Action action, float delay)
	{
		StartCoroutine(RunLater(action, delay));
	}

	private IEnumerator RunLater(Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		// An action whose component was destroyed meanwhile (e.g. by a level load) is dropped.
		UnityEngine.Object target = action.Target as UnityEngine.Object;
		if (action.Target is UnityEngine.Object && target == null)
		{
			yield break;
		}
		action();
	}
}
