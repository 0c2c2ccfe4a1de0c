using System.Globalization;
using UnityEngine;

/// <summary>
/// Shows what each jackpot level (MINI, MINOR, MAJOR, GRAND) of the shown pot pays.
/// </summary>
public class JackPotLevelsUIController : MonoBehaviour
{
	public UIJackpot jackpotUI;
	public UILabel[] levelLabels;
	public static decimal[] levelShares = { 0.01m, 0.05m, 0.2m, 1m };

	/// <summary>
	/// -1 refreshes every level from the pot jackpotUI shows; otherwise only that level.
	/// </summary>
	public void refreshUI(int level)
	{
		if (jackpotUI == null || jackpotUI.jackPot == null)
		{
			return;
		}
		for (int i = 0; i < levelLabels.Length && i < levelShares.Length; i++)
		{
			if (level < 0 || level == i)
			{
				levelLabels[i].text = decimal.Round(jackpotUI.jackPot.Total * levelShares[i]).ToString("#,0", CultureInfo.InvariantCulture);
			}
		}
	}
}
