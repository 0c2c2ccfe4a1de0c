/// <summary>
/// A store product as offered or bought: its store id, the credits it gives and its price.
/// </summary>
public class PurchaseModel
{
	public string Id { get; private set; }
	public decimal Credits { get; private set; }
	public decimal SalePrice { get; private set; }

	public PurchaseModel(string id, decimal credits, decimal salePrice)
	{
		Id = id;
		Credits = credits;
		SalePrice = salePrice;
	}
}
