using UnityEngine;

/// <summary>
/// Debug window listing the windows waiting in OtherWindowsManager's queue; the debug panel shows it.
/// </summary>
public class DebugQueuedWindows : MonoBehaviour
{
	public UILabel label;

	void Update()
	{
		string text = "queued windows:";
		foreach (GameObject window in MonoSingletonSelfGenerating<OtherWindowsManager>.Instance.queue)
		{
			text += "\n" + window.name;
		}
		label.text = text;
	}
}
