/*
 * Runs inside WithServer, so profile and club requests reach the local server, and Wait runs
 * frames until each HTTP answer arrives. The profile button's badge is awaited after a club sync
 * and a profile fetch. Tapping it opens the profile, which is then closed. The club screen is
 * built, its welcome bonus collected, points contributed until the reward plate shows, and club c2
 * viewed and joined.
 */
using System;
using UnityEngine;
using static SocialClubScene;

// The lobby's profile button with its activity badge, and the club screen, against the game server
// stand-in. Inspector.Fill gives each screen its child objects.
public static class ProfileClubScene
{
	public static void Run()
	{
		WithServer(server => Play());
	}

	static void Play()
	{
		App.Player.level = 5;
		App.Player.Properties.profile_name = "Alice";
		Inspector.Fill(EngineHost.CreatePrefab("UIPlayerProfile").AddComponent<UIPlayerProfileHandler>());
		Inspector.Fill(EngineHost.CreatePrefab("ConnectionlessPopups/NoConnectionPopup").AddComponent<NoConnectionPopup>());
		new GameObject("NavigationTracker").AddComponent<NavigationTracker>();

		GameObject profileButton = Build<PlayerProfileButton>().gameObject;
		UILabel badge = profileButton.transform.Find("notificationLabel").GetComponent<UILabel>();
		MonoSingletonSelfGenerating<ClubManager>.Instance.sync();
		SocialManager.Instance.GetPlayerProfile();
		// The badge is awaited until its text is no longer "0".
		Wait(() => badge.text != "0");
		Console.WriteLine("profile button badge: " + badge.text + " (the clubs' welcome bonus)");
		EngineHost.Tap(profileButton);
		Wait(() => UIPlayerProfileHandler.Instance.currentProfile != null);
		Console.WriteLine("tapped: the profile of " + UIPlayerProfileHandler.Instance.currentProfile.name + " is open");
		EngineHost.Tap(UIPlayerProfileHandler.Instance.closeButton);

		UIClub club = Build<UIClub>();
		Wait(() => club.clubNameLabel.text != "");
		Show(club);
		WelcomeBonusPlate welcome = club.GetComponentInChildren<WelcomeBonusPlate>();
		decimal credits = App.Player.credits;
		EngineHost.Tap(welcome.collectButton);
		Console.WriteLine("welcome bonus collected: +" + (App.Player.credits - credits) + " credits");
		ClubManager.contribute(1200, ContributionCondition.BIG_WIN);
		// Passing true also finds the plate while it is still inactive, before it is shown.
		ClubBonusPlate plate = club.GetComponentInChildren<ClubBonusPlate>(true);
		Wait(() => plate.gameObject.activeSelf);
		Show(club);
		Console.WriteLine("reward plate: " + plate.titleLabel.text + ", " + plate.amountLabel.text + " credits (" + plate.pendingRewards + " waiting)");

		club.ShowClub("c2");
		// Found while inactive, so Wait can watch for it to appear.
		JoinClub join = club.GetComponentInChildren<JoinClub>(true);
		Wait(() => join.gameObject.activeSelf);
		Console.WriteLine("visiting " + join.clubNameLabel.text + ": " + join.membersLabel.text + " members, " + join.scoreLabel.text + " points");
		EngineHost.Tap(join.joinButton);
		Wait(() => !join.gameObject.activeSelf);
		Show(club);
	}

	/// <summary>
	/// Fills the new component while its object is inactive, so Awake sees the filled children when
	/// it activates.
	/// </summary>
	static T Build<T>() where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T built = Inspector.Fill(go.AddComponent<T>());
		go.SetActive(true);
		return built;
	}

	/// <summary>
	/// Advances 1 s, then prints the club name, points, milestone range, the first rank label and
	/// the board's first row.
	/// </summary>
	static void Show(UIClub club)
	{
		EngineHost.Advance(1f);
		Console.WriteLine("club screen: " + club.clubNameLabel.text + ", " + club.xpLabel.label.text + " points, milestone " + club.milestoneLevel.text
			+ " (" + club.xpStartRangeLabel.text + " to " + club.xpEndRangeLabel.text + "), rank " + club.transform.Find("clubRankNumberLabels0").GetComponent<UILabel>().text
			+ ", members: " + club.GetComponentInChildren<UIClubsBoard>().grid.transform.GetChild(0).GetComponent<UILabel>().text);
	}
}
