using UnityEngine;

/// <summary>
/// The lobby's machine info panel: shows the current machine's name, unlock level and mini game.
/// </summary>
public class TransitionUI : MonoSingleton<TransitionUI>
{
	public GameObject infoPanel;
	public UILabel titleLabel;
	public UILabel detailLabel;

	public void ShowTransitionInfo()
	{
		LevelDefinition level = LevelManager.CurrentLevel;
		if (level == null)
		{
			return;
		}
		NGUITools.SetActive(infoPanel, true);
		titleLabel.text = level.displayName;
		if (detailLabel != null)
		{
			detailLabel.text = string.Format(Localization.Localize("machine_info_detail", "UNLOCKS AT LEVEL {0} - BONUS: {1}"), level.unlockLevel, level.miniGame.ToString().ToUpper());
		}
	}
}
