// Stands in for NGUI's UIRoot: the virtual screen height the UI is laid out for and the ratio of
// UI pixels to screen pixels. It does not rescale its transform (one unit is one pixel here).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		PixelPerfect,
		FixedSize,
	}

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.FixedSize)
			{
				return manualHeight;
			}
			return Mathf.Clamp(Screen.height, minimumHeight, maximumHeight);
		}
	}

	public float pixelSizeAdjustment
	{
		get { return (float)activeHeight / Mathf.Max(1, Screen.height); }
	}
}
