/// <summary>
/// The running game: which machine is being played and how numbers are shown.
/// </summary>
public class Game
{
	public const string numberFormatInt = "#,0";

	public static string levelName
	{
		get { return LevelManager.CurrentLevel != null ? LevelManager.CurrentLevel.levelName : string.Empty; }
	}
}
