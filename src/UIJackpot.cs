using System.Globalization;
using UnityEngine;

/// <summary>
/// Shows a progressive jackpot's running total in a label.
/// </summary>
public class UIJackpot : MonoBehaviour
{
	public UILabel label;
	[HideInInspector]
	public ProgressiveJackpot jackPot;

	public void Init()
	{
		ShowTotal();
	}

	void Update()
	{
		ShowTotal();
	}

	public void ResetTotal()
	{
		if (jackPot != null)
		{
			jackPot.ResetTotal();
		}
		ShowTotal();
	}

	void ShowTotal()
	{
		if (jackPot != null && label != null)
		{
			label.text = jackPot.Total.ToString("#,0", CultureInfo.InvariantCulture);
		}
	}
}
