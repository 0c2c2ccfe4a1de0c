using UnityEngine;

/// <summary>
/// The bonus that the network's other games grant: credits waiting (saved under PENDING_KEY) to be
/// collected from this manager's window, shown by ShowNetworkBonus.
/// </summary>
public class MoreGamesBonusManager : MonoBehaviour
{
	public const string PENDING_KEY = "more_games_bonus";

	public GameObject window;
	public UILabel amountLabel;

	public static MoreGamesBonusManager Instance { get; private set; }

	public static bool CanCollect
	{
		get { return PlayerPrefs.GetInt(PENDING_KEY, 0) > 0; }
	}

	void Awake()
	{
		Instance = this;
	}

	public void ShowNetworkBonus()
	{
		if (!CanCollect)
		{
			return;
		}
		if (amountLabel)
		{
			amountLabel.text = PlayerPrefs.GetInt(PENDING_KEY).ToString("##,##0");
		}
		NGUITools.SetActive(window, true);
	}
}
