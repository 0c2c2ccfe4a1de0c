using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows popup windows one at a time: each waits in the queue until the one showing is closed.
/// </summary>
public class OtherWindowsManager : MonoSingletonSelfGenerating<OtherWindowsManager>
{
	Queue<GameObject> queue = new Queue<GameObject>();
	GameObject current;

	public void ShowWindow(GameObject window)
	{
		if (window != current && !queue.Contains(window))
		{
			queue.Enqueue(window);
		}
	}

	void Update()
	{
		if (current != null && current.activeSelf)
		{
			return;
		}
		current = null;
		while (current == null && queue.Count > 0)
		{
			current = queue.Dequeue();
		}
		if (current != null)
		{
			NGUITools.SetActive(current, true);
		}
	}
}
