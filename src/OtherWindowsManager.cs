using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the lobby's other popups one at a time: a window asked for while another is open waits
/// until that one is closed.
/// </summary>
public class OtherWindowsManager : MonoSingletonSelfGenerating<OtherWindowsManager>
{
	private GameObject current;
	private Queue<GameObject> waiting = new Queue<GameObject>();

	public void ShowWindow(GameObject window)
	{
		if (current != null && current.activeInHierarchy)
		{
			waiting.Enqueue(window);
			return;
		}
		Open(window);
	}

	void Update()
	{
		if ((current == null || !current.activeInHierarchy) && waiting.Count > 0)
		{
			Open(waiting.Dequeue());
		}
	}

	private void Open(GameObject window)
	{
		current = window;
		NGUITools.SetActive(window, true);
	}
}
