/// <summary>
/// Shows the sale on offer (SalesHandler.currentSale) in the lobby's sale window, and hides the
/// sale windows when a sale ends.
/// </summary>
public class SaleWindowManager : MonoSingleton<SaleWindowManager>
{
	public SaleWindow saleWindow;
	public SaleWindow[] otherWindows = new SaleWindow[0];

	/// <summary>
	/// Shows the start-up sale again, as on entering the lobby.
	/// </summary>
	public static void SimulateStart(bool force)
	{
		if (Instance != null)
		{
			Instance.UpdateProgression();
		}
	}

	/// <summary>
	/// On entering the lobby: works out the sale on offer when none runs, and shows it.
	/// </summary>
	void Start()
	{
		SalesHandler sales = DefaultHandler<SalesHandler>.Instance;
		if (sales.currentSale == null || !sales.currentSale.Valid)
		{
			sales.Reset();
		}
		UpdateProgression();
	}

	public void HideAll(object sender)
	{
		NGUITools.SetActive(saleWindow.gameObject, false);
		foreach (SaleWindow window in otherWindows)
		{
			NGUITools.SetActive(window.gameObject, false);
		}
	}

	/// <summary>
	/// The sale on offer has ended: its window closes and the one now on offer shows.
	/// </summary>
	public void SaleExpired()
	{
		HideAll(null);
		UpdateProgression();
	}

	public void UpdateProgression()
	{
		Sale sale = DefaultHandler<SalesHandler>.Instance.currentSale;
		if (sale != null && sale.Valid)
		{
			saleWindow.ShowSale(sale);
		}
		else
		{
			NGUITools.SetActive(saleWindow.gameObject, false);
		}
	}
}
