using UnityEngine;

/// <summary>
/// The machine's reels. isPreHighlighting is set while the reels highlight a coming win.
/// </summary>
public class ReelsManager : MonoSingleton<ReelsManager>
{
	public bool isPreHighlighting;
}
