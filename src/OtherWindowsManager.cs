using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows popup windows one at a time: each waits in the queue until the one showing is closed.
/// </summary>
public class OtherWindowsManager : MonoSingletonSelfGenerating<OtherWindowsManager>
{
	public Queue<GameObject> queue = new Queue<GameObject>();
	GameObject current;

	public void ShowWindow(GameObject window)
	{
		if (window != current && !queue.Contains(window))
		{
			queue.Enqueue(window);
		}
	}

	/// <summary>
	/// Drops every waiting window and closes the one showing.
	/// </summary>
	public void ClearQueueAndDisableCurrentWindow()
	{
		queue.Clear();
		NGUITools.SetActive(current, false);
		current = null;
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
