/*
 * Exercises the player-profile button and popups and the club screen against the game server that
 * ServerTest starts, seeding other players through Call and pumping frames until the client's
 * answers arrive. The constructor resets shared player and social state, so each test starts at
 * player level 5 with no VIP rewards or stats. Build and ClubScreen create components with every
 * reference filled before they wake, and the K2 club tests read the server's club data, including
 * names, milestones and capacity.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Empty components marking the two popup prefabs in P4, so ShowPopUp&lt;T&gt; and a type name can
/// select them.
/// </summary>
public class ProfilePopupA : MonoBehaviour { }

public class ProfilePopupB : MonoBehaviour { }

public class ProfileClubTests : ServerTest
{
	public ProfileClubTests()
	{
		// Player level, VIP rewards and social stats live on shared singletons, so they are reset
		// before each test.
		App.Player.level = 5;
		VipHandler.Instance.VipPointsRewarded.Clear();
		SocialManager.stats.ClearStats();
	}

	// The component with every reference filled, woken up once it is all there.
	static T Build<T>() where T : Component
	{
		// Created inactive so Awake and OnEnable run only after Inspector.Fill has set every
		// reference.
		GameObject go = Inactive(typeof(T).Name);
		T built = Inspector.Fill(go.AddComponent<T>());
		go.SetActive(true);
		return built;
	}

	static UIClub ClubScreen()
	{
		// The club screen needs the no-connection popup prefab and a NavigationTracker to exist
		// before it is built.
		NoConnectionPrefab();
		new GameObject("NavigationTracker").AddComponent<NavigationTracker>();
		return Build<UIClub>();
	}

	[Fact]
	public void P3_TheBadgeSumsTheActivityAndATapOpensTheProfile()
	{
		string me = Member(App.Player.id, "Alice");
		string cat = Member("cat", "Cat");
		Member("bob", "Bob");
		// Bob follows Alice and donates 100, and Alice follows Cat with 50 VIP points gifted; this
		// is the activity the badge counts.
		Call("PUT", "/api/social/follows", new Dictionary<string, object> { { "user_id", "bob" }, { "membership_id", me } });
		Call("PUT", "/api/social/donations", new Dictionary<string, object> { { "user_id", "bob" }, { "membership_id", me }, { "amount", 100 } });
		Call("PUT", "/api/social/follows", new Dictionary<string, object> { { "user_id", App.Player.id }, { "membership_id", cat }, { "vip_points_gifted", 50 } });
		ProfilePrefab();
		PlayerProfileButton button = Build<PlayerProfileButton>();
		GameObject badge = Get<GameObject>(button, "notificationObject");
		UILabel count = Get<UILabel>(button, "notificationLabel");
		Assert.False(badge.activeSelf);

		// Listening starts before the requests so both answers are recorded; Pump waits for the
		// profile and the club sync.
		Heard heard = Listen("OnProfileResponse", "OnClubSyncResponse");
		SocialManager.Instance.GetPlayerProfile();
		MonoSingletonSelfGenerating<ClubManager>.Instance.sync();
		Assert.True(Pump(() => heard.all.Count == 2));
		// A new follower, a donation, a VIP gift and its unread history entry, the clubs' welcome bonus.
		Assert.True(badge.activeSelf);
		Assert.Equal("5", count.text);
		Assert.StartsWith("avatar_", Get<AvatarSlot>(button, "profileAvatar").avatarSprite.spriteName);

		// Opening and then closing the profile clears part of the activity, and the count drops
		// from 5 to 3.
		EngineHost.Tap(button.gameObject);
		UIPlayerProfileHandler profile = UIPlayerProfileHandler.Instance;
		Assert.True(Pump(() => profile.currentProfile != null));
		Assert.True(profile.gameObject.activeSelf);
		EngineHost.Tap(profile.closeButton);
		Assert.False(profile.gameObject.activeSelf);
		Assert.Equal("3", count.text);
	}

	[Fact]
	public void P4_TheProfileRootIsMadeOnceAndShowsOnePopupAtATime()
	{
		// The root prefab and both popup prefabs exist before anything asks for popUpManager,
		// which makes the on-demand root once and hands back the same manager.
		GameObject root = EngineHost.CreatePrefab("prefabs/UIRoot_2D_PlayerProfile");
		PlayerProfilePopupManager manager = NGUITools.AddChild(root).AddComponent<PlayerProfilePopupManager>();
		manager.FadeBG = NGUITools.AddChild(manager.gameObject);
		manager.FadeBG.SetActive(false);
		EngineHost.CreatePrefab("prefabs/PlayerProfilePopups/ProfilePopupA").AddComponent<ProfilePopupA>();
		EngineHost.CreatePrefab("prefabs/PlayerProfilePopups/ProfilePopupB").AddComponent<ProfilePopupB>();

		PlayerProfilePopupManager popups = UIPlayerProfileHandler.popUpManager;
		Assert.Same(popups, UIPlayerProfileHandler.popUpManager);
		Assert.Equal(1, PlayerProfileOnDemand.Instance.transform.childCount);
		ProfilePopupA a = popups.ShowPopUp<ProfilePopupA>();
		Assert.Same(popups.transform, a.transform.parent);
		Assert.True(popups.FadeBG.activeSelf);

		GameObject button = new GameObject("button");
		// PlayerProfileShowPopup names its popup by assembly-qualified type name; tapping it hides
		// A and shows B.
		Set(button.AddComponent<PlayerProfileShowPopup>(), "popUpToEnable", typeof(ProfilePopupB).AssemblyQualifiedName);
		EngineHost.Tap(button);
		Assert.False(a.gameObject.activeSelf);
		Assert.True(popups.GetComponentInChildren<ProfilePopupB>().gameObject.activeSelf);
		// A repeated ShowPopUp<ProfilePopupA> returns the same instance; a type with no prefab
		// returns null and leaves A hidden.
		Assert.Same(a, popups.ShowPopUp<ProfilePopupA>());
		Assert.Null(popups.ShowPopUp<UILabel>());
		Assert.False(a.gameObject.activeSelf);

		popups.ShowPopUp<ProfilePopupA>();
		// The fade background goes off through CloseCurrentPopup and also, one frame later, when
		// the popup is simply deactivated.
		popups.CloseCurrentPopup();
		Assert.False(popups.FadeBG.activeSelf);
		popups.ShowPopUp<ProfilePopupA>();
		a.gameObject.SetActive(false);
		EngineHost.Frame();
		Assert.False(popups.FadeBG.activeSelf);
	}

	[Fact]
	public void P5_TheVipBarAndTheChipsOfAProfile()
	{
		string cat = Member("cat", "Cat");
		// Cat's profile: VIP 2 with 1250 points, balance 30000, win 0, current balance 1239999.
		Call("PUT", "/api/social/profile", new Dictionary<string, object> { { "user_id", "cat" }, { "vip", 2 }, { "vip_points", 1250 }, { "balance", 30000 }, { "win", 0 }, { "current_balance", 1239999 } });
		Inspector.Fill(NGUITools.AddChild(ProfilePrefab()).AddComponent<ProfileBadges>());

		UIPlayerProfileHandler.ShowPlayerProfile(new PlayerMember(new Dictionary<string, object> { { "m_id", cat } }), ProfileTab.Profile);
		Assert.True(Pump(() => UIPlayerProfileHandler.Instance.currentProfile != null));
		ProfileBadges badges = Object.FindObjectOfType<ProfileBadges>();
		Assert.Equal("2", badges.amountLabels[0].text);
		// The VIP bar is expected half full for these points.
		Assert.Equal(0.5f, badges.VIPProgressBar.sliderValue);
		Assert.Equal("chip_threshold_4", badges.BestBalanceChipSprite.spriteName);
		// Balances get a $ and K or M suffix with the value cut rather than rounded: 1239999 shows
		// as $1.23M.
		Assert.Equal(new[] { "2", "25K", "$30K", "0", "$0", "1M", "$1.23M" }, System.Array.ConvertAll(badges.amountLabels, label => label.text));
		Assert.Equal("chip_threshold_1", badges.BiggestWinChipSprite.spriteName);
		Assert.Equal("chip_threshold_8", badges.CurrentChipSprite.spriteName);
	}

	[Fact]
	public void K2_TheClubScreenShowsTheOwnClubCollectsVisitsAndJoins()
	{
		UIClub club = ClubScreen();
		GameObject spinner = Get<GameObject>(club, "spinnyLoadyScreen");
		// The loading spinner stays until the server's club name arrives.
		Assert.True(spinner.activeSelf);
		Assert.True(Pump(() => club.clubNameLabel.text == "High Rollers"));
		Assert.False(spinner.activeSelf);
		Assert.Equal(new[] { "1", "0", "500", "1st" }, new[] { club.milestoneLevel.text, club.xpStartRangeLabel.text, club.xpEndRangeLabel.text, Get<UILabel[]>(club, "clubRankNumberLabels")[0].text });
		WelcomeBonusPlate welcome = Get<WelcomeBonusPlate>(club, "welcomeBonusPlate");
		Assert.True(welcome.gameObject.activeSelf);
		Assert.False(Get<JoinClub>(club, "joinClub").gameObject.activeSelf);

		decimal credits = App.Player.credits;
		// The welcome bonus pays 500 credits and brings up the milestone plate.
		EngineHost.Tap(welcome.collectButton);
		Assert.Equal(credits + 500, App.Player.credits);
		Assert.True(Get<MilestonePlate>(club, "milestonePlateGO").gameObject.activeSelf);
		// Contributing 600 on a big win passes the first milestone at 500: level 2, range 500 to
		// 1000, and a reward plate whose collect adds 15 more credits, 515 in all.
		ClubManager.contribute(600, ContributionCondition.BIG_WIN);
		ClubBonusPlate plate = Get<ClubBonusPlate>(club, "clubReward");
		Assert.True(Pump(() => plate.gameObject.activeSelf));
		Assert.Equal(new[] { "2", "500", "1000", "Milestone 1 reached" }, new[] { club.milestoneLevel.text, club.xpStartRangeLabel.text, club.xpEndRangeLabel.text, plate.titleLabel.text });
		EngineHost.Tap(plate.collectButton);
		Assert.Equal(credits + 515, App.Player.credits);
		Assert.False(plate.gameObject.activeSelf);

		EngineHost.Tap(Get<GameObject[]>(club, "clubRankButtons")[0]);
		Assert.True(Get<GameObject>(club, "clubsRanking").activeSelf);
		// Visiting another club hides the ranking and shows the join plate, with the reward group
		// hidden until the join succeeds.
		club.ShowClub("c2");
		Assert.False(Get<GameObject>(club, "clubsRanking").activeSelf);
		JoinClub join = Get<JoinClub>(club, "joinClub");
		Assert.True(Pump(() => join.gameObject.activeSelf));
		Assert.Equal("Lucky Sevens", club.clubNameLabel.text);
		Assert.False(Get<GameObject>(club, "rewardGroup").activeSelf);
		EngineHost.Tap(join.joinButton);
		Assert.True(Pump(() => !join.gameObject.activeSelf));
		Assert.Equal("c2", ClubManager.userClubInfo.publicId);
		Assert.Equal("Lucky Sevens", club.clubNameLabel.text);
		Assert.True(Get<GameObject>(club, "rewardGroup").activeSelf);
	}

	[Fact]
	public void K2_AFullClubOpensTheRetryPopupAndAnUnansweredVisitTimesOutAfter8Seconds()
	{
		UIClub club = ClubScreen();
		Assert.True(Pump(() => club.clubNameLabel.text == "High Rollers"));
		// Capacity 1 with Bob already in c3 makes c3 full, so joining brings up the no-connection
		// popup with "Club is Full", and its retry returns to the own club.
		server.clubCapacity = 1;
		Call("PUT", "/api/clubs/bob", new Dictionary<string, object> { { "join_club_id", "c3" } }, "bob");
		club.ShowClub("c3");
		Assert.True(Pump(() => club.clubNameLabel.text == "Jackpot Hunters"));
		club.JoinClub();
		NoConnectionPopup popup = null;
		Assert.True(Pump(() => (popup = Object.FindObjectOfType<NoConnectionPopup>()) != null));
		Assert.Equal("Club is Full", popup.messageLabel.text);
		EngineHost.Tap(popup.retryButton);
		Assert.True(Pump(() => club.clubNameLabel.text == "High Rollers"));

		// The test relies on holding the server's lock, which Count also takes, to keep the c4
		// visit unanswered: no popup at 7.9 s, an empty-message popup past 8 s, and the club shows
		// once the lock is released.
		lock (server)
		{
			club.ShowClub("c4");
			EngineHost.Advance(7.9f);
			Assert.False(popup.gameObject.activeSelf);
			EngineHost.Advance(0.2f);
			Assert.True(popup.gameObject.activeSelf);
			Assert.Empty(popup.messageLabel.text);
		}
		Assert.True(Pump(() => club.clubNameLabel.text == "Reel Friends"));
	}
}
