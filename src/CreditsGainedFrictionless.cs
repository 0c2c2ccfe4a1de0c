/// <summary>
/// A small heads-up that credits came in; it closes by itself after showSeconds.
/// </summary>
public class CreditsGainedFrictionless : ConnectionlessPopupSingleton<CreditsGainedFrictionless>
{
	public UILabel titleLabel;
	public UILabel amountLabel;
	public float showSeconds = 3f;

	public void Show(string title, decimal amount, int depth)
	{
		NGUITools.SetActive(gameObject, true);
		titleLabel.text = title;
		amountLabel.text = "+" + amount.ToString("##,##0");
		CancelInvoke("Hide");
		Invoke("Hide", showSeconds);
	}

	void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
