using UnityEngine;

/// <summary>
/// Runs slow logic once every framesToSkip frames instead of every frame: subclasses override
/// UpdateLogic, other scripts hook updateLogic.
/// </summary>
public class FrameSkipper : MonoBehaviour
{
	public int framesToSkip = 30;
	public System.Action updateLogic;

	private int frameCount;

	protected virtual void Update()
	{
		if (++frameCount < framesToSkip)
		{
			return;
		}
		frameCount = 0;
		UpdateLogic();
	}

	protected virtual void UpdateLogic()
	{
		if (updateLogic != null)
		{
			updateLogic();
		}
	}
}
