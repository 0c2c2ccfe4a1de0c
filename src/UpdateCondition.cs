/// <summary>
/// Why a tile's displays are being refreshed.
/// </summary>
public enum UpdateCondition
{
	OnDefault,
	OnClickedLocked,
	OnOtherClicked,
	LTOPurchased,
}
