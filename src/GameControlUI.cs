/// <summary>
/// The machine's bottom bar: bet buttons and the bet label.
/// </summary>
public class GameControlUI : MonoSingleton<GameControlUI>
{
	public UILabel betLabel;
	// Set when the lobby is entered again from a stage played before: the carousel path then lights
	// its dots at once, without recentring, and unlocks the menu straight away.
	public bool isPreviousStage;

	/// <summary>
	/// Picks the highest bet level the player's credits cover, or the lowest when none is covered.
	/// </summary>
	public void OnHighestAffordableBetPress()
	{
		SlotsEngine engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		int level = engine.machine.betMultipliers.Length - 1;
		while (level > 0 && engine.machine.GetPlayPrice(level) > App.Player.credits)
		{
			level--;
		}
		engine.SetBetLevel(level);
		if (betLabel != null)
		{
			betLabel.text = engine.machine.currentPlayPrice.ToString(Game.numberFormatInt);
		}
	}
}
