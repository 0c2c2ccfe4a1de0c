using UnityEngine;

/// <summary>
/// Base of the sale popups: ShowSale opens the window on a sale, and Refresh fills its labels with
/// the sale's price and credits.
/// </summary>
public class SaleWindow : MonoBehaviour
{
	[SerializeField] protected UILabel saleDescriptionLabel;
	[SerializeField] protected UILabel creditsQuantityLabel;

	protected Sale currentSale;

	public void ShowSale(Sale sale)
	{
		currentSale = sale;
		NGUITools.SetActive(gameObject, true);
		Refresh();
	}

	protected virtual void Refresh()
	{
		if (currentSale == null)
		{
			return;
		}
		if (saleDescriptionLabel)
		{
			saleDescriptionLabel.text = "$" + currentSale.pricePoint;
		}
		if (creditsQuantityLabel)
		{
			creditsQuantityLabel.text = currentSale.amount.ToString("##,##0");
		}
	}
}
