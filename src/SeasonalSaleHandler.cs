using UnityEngine;

/// <summary>
/// The seasonal sale (the LTO event sales): how many of its offers the player has been shown, saved.
/// </summary>
public class SeasonalSaleHandler
{
	public const string SHOWN_KEY = "seasonal_sale_shown";

	/// <summary>
	/// Starts the seasonal sale over, as if none of its offers had been shown.
	/// </summary>
	public void ResetSale()
	{
		PlayerPrefs.DeleteKey(SHOWN_KEY);
		PlayerPrefs.Save();
	}
}
