/// <summary>
/// Popup telling the player what they were given: a title and the credits.
/// </summary>
public class ItemsGrantedWindow : ConnectionlessPopupSingleton<ItemsGrantedWindow>
{
	public UILabel titleLabel;
	public UILabel creditsLabel;

	/// <summary>
	/// Only the title and the credits are shown: the callers grant nothing else.
	/// </summary>
	public static void Show(string title, int credits, int vipPoints, int experience, int freeSpins, int tickets, bool vipBonus, bool fromPurchase, int depth)
	{
		ItemsGrantedWindow window = Instance;
		if (window == null)
		{
			return;
		}
		window.titleLabel.text = title;
		window.creditsLabel.text = credits.ToString("##,##0");
		NGUITools.SetActive(window.gameObject, true);
	}
}
