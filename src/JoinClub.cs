using UnityEngine;

/// <summary>
/// The panel of a visited club: its name, members and points; the join button joins it.
/// </summary>
public class JoinClub : MonoBehaviour
{
	public UILabel clubNameLabel;
	public UILabel membersLabel;
	public UILabel scoreLabel;
	public GameObject joinButton;

	void Awake()
	{
		UIEventListener.Get(joinButton).onClick += go => UIClub.Instance.JoinClub();
	}

	public void SetupClubDetails()
	{
		ClubInfo club = ClubManager.visitedClubInfo;
		if (club == null)
		{
			return;
		}
		clubNameLabel.text = club.name;
		membersLabel.text = club.members.Count.ToString();
		scoreLabel.text = club.score.ToString(Game.numberFormatInt);
	}
}
