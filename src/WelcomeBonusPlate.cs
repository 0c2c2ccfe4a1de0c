using UnityEngine;

/// <summary>
/// The bonus for a player new to clubs: shows its amount; the collect button takes it.
/// </summary>
public class WelcomeBonusPlate : MonoBehaviour
{
	public UILabel amountLabel;
	public GameObject collectButton;

	void Awake()
	{
		UIEventListener.Get(collectButton).onClick += go => UIClub.Instance.HandleClubBonusCollect(ClubRewardType.WELCOME);
	}

	void OnEnable()
	{
		amountLabel.text = MonoSingletonSelfGenerating<ClubManager>.Instance.WelcomeBonusAmount.ToString(Game.numberFormatInt);
	}
}
