/*
 * Starts a local game server, points GAME_SERVER_URL at it unless the variable is already set,
 * runs a scene and stops the server in finally. Play posts OnDataReady so the scene managers sync
 * the profile and club. It then contributes points, collects bonuses, reads the leaderboard and
 * rolls the club day over. Wait is shared with ProfileClubScene.
 */
using System;
using System.Threading;
using GameServer;
using UnityEngine;

// Starts the game server stand-in (port GAME_SERVER_PORT) and syncs the player's profile and club
// through the scene managers, as the lobby does once its data is ready.
public static class SocialClubScene
{
	public static void Run()
	{
		WithServer(Play);
	}

	public static void WithServer(Action<Server> play)
	{
		Server server = new Server(Server.PortSetting());
		server.Start();
		// The variable is set only when empty, so an address given from outside is kept.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + server.port);
		}
		try
		{
			play(server);
		}
		finally
		{
			// In finally, the server stops even if the scene throws.
			server.Stop();
		}
	}

	static void Play(Server server)
	{
		App.Player.level = 5;
		UIClubsDailyReport report = EngineHost.CreatePrefab("ConnectionlessPopups/UIClubsDailyReport").AddComponent<UIClubsDailyReport>();
		// The label that the last step of Play reads back.
		report.scoreLabel = report.gameObject.AddComponent<UILabel>();

		GameObject managers = new GameObject("SceneManagers");
		managers.AddComponent<FrameSkipper>();
		managers.AddComponent<PlayerProfileSceneManager>();
		managers.AddComponent<ClubSceneManager>();
		PlayerProfile profile = null;
		// The handler keeps the profile, so Wait can tell it has arrived.
		SocialDelegator.Get(managers.transform).onProfile += (success, p) => profile = p;
		// This notification starts the managers' sync.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnDataReady");
		Wait(() => profile != null && ClubManager.userClubInfo != null);
		Console.WriteLine("profile from the server: " + profile.name + " (" + profile.MemberId + "), followers " + profile.followers.Count + ", club " + ClubManager.userClubInfo.name);

		ClubManager clubs = MonoSingletonSelfGenerating<ClubManager>.Instance;
		ClubManager.contribute(1200, ContributionCondition.BIG_WIN);
		Wait(() => ClubManager.userClubInfo.score == 1200);
		Console.WriteLine("club " + ClubManager.userClubInfo.name + ": " + ClubManager.userClubInfo.score + " points, rewards waiting: " + ClubManager.numRewards);
		decimal credits = App.Player.credits;
		clubs.ClubsWelcomeBonusCollect();
		// Collects the milestone reached at 1200 points, one less than the number
		// getMilestoneFromClubsScore returns.
		clubs.collectClubMilestoneBonus(clubs.getMilestoneFromClubsScore(1200) - 1);
		Console.WriteLine("welcome bonus and milestone 2 collected: +" + (App.Player.credits - credits) + " credits, next goal " + clubs.nextThreshold(1200));

		clubs.GetLeaderboards();
		Wait(() => clubs.leaderboard != null);
		foreach (ClubStat club in clubs.leaderboard)
		{
			Console.WriteLine("  #" + club.rank + " " + club.name + " " + club.score + " (rank bonus " + club.bonus + ")" + (club.isUserClub ? " <- yours" : ""));
		}

		// The server rolls over first, then a forced sync picks it up, and hasRolledOver is
		// awaited.
		server.RollOver();
		clubs.sync(true);
		Wait(() => ClubManager.hasRolledOver);
		Console.WriteLine("the club day rolled over: rank bonus " + clubs.availableClubRankBonus + ", MVP bonus " + clubs.availableClubMvpBonus);
		EngineHost.Advance(3f);
		// FindObjectOfType returns null when no report is up, which prints "(not shown)".
		UIClubsDailyReport shown = UnityEngine.Object.FindObjectOfType<UIClubsDailyReport>();
		Console.WriteLine("daily report shows yesterday's score: " + (shown == null ? "(not shown)" : shown.scoreLabel.text));
	}

	// Runs frames until the condition holds (at most 5 s): the answers come over HTTP.
	public static void Wait(Func<bool> done)
	{
		// done is checked before each frame. If it never holds, the loop returns after 500 frames
		// with no error, and callers read whatever state there is.
		for (int i = 0; i < 500 && !done(); i++)
		{
			EngineHost.Frame();
			Thread.Sleep(10);
		}
	}
}
