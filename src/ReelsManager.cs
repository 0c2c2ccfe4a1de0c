/// <summary>
/// The machine's reels. isPreHighlighting is set while the reels highlight a coming win.
/// </summary>
public class ReelsManager : MonoSingleton<ReelsManager>
{
	public bool isPreHighlighting;
	/// <summary>
	/// The debug panel's switch for showing each reel's state over the reels.
	/// </summary>
	public bool debugReelDisplay;
}
