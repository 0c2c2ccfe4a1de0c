/// <summary>
/// Which window a sale opens in; stored in a sale by its number.
/// </summary>
public enum SaleWindowType
{
	None = 0
}
