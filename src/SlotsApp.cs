/// <summary>
/// The slots app this build is.
/// </summary>
public class SlotsApp
{
	public static GlobalGameNames.GameNames game
	{
		get { return GlobalGameNames.currentGame; }
	}
}
