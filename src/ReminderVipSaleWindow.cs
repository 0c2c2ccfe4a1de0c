using UnityEngine;

/// <summary>
/// This script manages the Reminder Vip Sale window.
/// </summary>
public class ReminderVipSaleWindow : SaleWindow
{
	/// <summary>
	/// The credits quantity label.
	/// </summary>
	[SerializeField] protected UILabel otherCreditsQuantityLabel;

	[SerializeField] protected UILabel descriptionVipCredits;

	/// <summary>
	/// Fills the VIP bonus text as soon as the window is shown, before any sale is set.
	/// </summary>
	private void OnEnable()
	{
		if (descriptionVipCredits)
		{
			// GetPurchasePercentByLevel returns a fraction, so 0.25 shows as "+25% VIP Bonus".
			float totalVipPercentBonus = VipHandler.Instance.GetPurchasePercentByLevel() * 100;
			descriptionVipCredits.text = string.Format(Localization.Localize("includes_vip_bonus", "Includes your \n+{0}% VIP Bonus"), totalVipPercentBonus);
		}

	}

	/// <summary>
	/// This method sets the labels with the amount and the cost of the sale.
	/// If you need to have specific functionality for this Sale window, overrite
	/// this method with the proper code.
	/// </summary>
	override protected void Refresh()
	{
		// Without a sale or a matching package, every label keeps its previous text.
		if(currentSale == null)
			return;
		
		PurchaseModel savingPack = SalesHandler.GetNearestSalePackage(currentSale);
		if (null == savingPack) return;

		if (descriptionVipCredits)
		{
			float totalVipPercentBonus = VipHandler.Instance.GetPurchasePercentByLevel() * 100;
			descriptionVipCredits.text = string.Format(Localization.Localize("includes_vip_bonus", "Includes your \n+{0}% VIP Bonus"), totalVipPercentBonus);
		}

		if(saleDescriptionLabel)
			saleDescriptionLabel.text = "$" + savingPack.SalePrice;

		if(creditsQuantityLabel)
		{
			// The main label shows base credits plus the VIP extra, while
			// otherCreditsQuantityLabel shows the base alone; 10000 credits with a 2500 extra read
			// "12,500" and "10,000".
			decimal credits = savingPack.Credits + VipHandler.Instance.GetAdditionalAmountByAmount(savingPack.Credits, false);
			// The "##,##0" format groups thousands and always prints at least one digit, so zero
			// reads "0".
			creditsQuantityLabel.text = credits.ToString("##,##0");
		}

		if(otherCreditsQuantityLabel)
		{
			otherCreditsQuantityLabel.text = savingPack.Credits.ToString("##,##0");
		}
	}
}
