/// <summary>
/// The player's score HUD: credits and level labels over App.Player, and the debug panel's
/// experience cheats (fast experience, no experience); no spins are played here to use them.
/// </summary>
public class PlayerScore : MonoSingletonSelfGenerating<PlayerScore>
{
	public UILabel creditsLabel;
	public UILabel levelLabel;

	public bool forceFastExp { get; set; }
	public bool forceNoExp { get; set; }

	private void Start()
	{
		UpdateCreditsText();
		UpdatePlayerLevelText();
	}

	public void SetCredits(decimal credits)
	{
		App.Player.AddCredits(credits - App.Player.credits);
		UpdateCreditsText();
	}

	public void UpdateCreditsText()
	{
		if (creditsLabel != null)
		{
			creditsLabel.text = App.Player.credits.ToString("N0");
		}
	}

	public void UpdatePlayerLevelText()
	{
		if (levelLabel != null)
		{
			levelLabel.text = App.Player.level.ToString();
		}
	}
}
