using UnityEngine;

/// <summary>
/// A perk badge that names the player's level (format "{0}" is the level). Refresh updates every
/// badge in the scene after the level changed.
/// </summary>
public class BonusPerk : MonoBehaviour
{
	public UILabel label;
	public string format = "LEVEL {0} PERKS";

	public static void Refresh()
	{
		foreach (BonusPerk perk in FindObjectsOfType<BonusPerk>())
		{
			perk.Show();
		}
	}

	private void OnEnable()
	{
		Show();
	}

	private void Show()
	{
		if (label != null)
		{
			label.text = string.Format(format, App.Player.level);
		}
	}
}
