/// <summary>
/// The running game: which machine is being played, how numbers are shown, and the credit pack
/// prizes are measured in.
/// </summary>
public class Game
{
	public const string numberFormatInt = "#,0";

	public static string levelName
	{
		get { return LevelManager.CurrentLevel != null ? LevelManager.CurrentLevel.levelName : string.Empty; }
	}

	/// <summary>
	/// Credits of the $1.99 store package.
	/// </summary>
	public static decimal base199CreditPackSize
	{
		get { return 20000; }
	}
}
