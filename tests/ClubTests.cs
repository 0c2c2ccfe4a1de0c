/*
 * Checks the club manager against a running test server: syncing contributions, milestone, rank
 * and MVP bonuses, rollover to a new day, leaderboards and sync throttling. Each test listens for
 * the notifications it expects and pumps frames until the count of heard notifications reaches a
 * target. Direct Call requests let a second user, bob, act on the same server. Counting request
 * lines shows when a sync hit the server and when it was answered without a request.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ClubTests : ServerTest
{
	static ClubManager Clubs
	{
		// A singleton that creates itself on first access, so every test reaches the same manager
		// through this property.
		get { return MonoSingletonSelfGenerating<ClubManager>.Instance; }
	}

	public ClubTests()
	{
		App.Player.level = 5;
	}

	string SyncRequest
	{
		// The method and path a sync sends for the current player, used with Count to tell real
		// requests from answers given without one.
		get { return "PUT /api/clubs/" + App.Player.id; }
	}

	static void ShiftSyncTime(TimeSpan by)
	{
		PropertyInfo syncTime = typeof(ClubManager).GetProperty("syncTime");
		// Moves the recorded sync time back to fake elapsed time; PropertyInfo.SetValue reaches
		// the setter even where it is not public.
		syncTime.SetValue(Clubs, Clubs.syncTime + by);
	}

	[Fact]
	public void K1_ContributionRewardsRolloverAndDailyReport()
	{
		UIClubsDailyReport prefab = EngineHost.CreatePrefab("ConnectionlessPopups/UIClubsDailyReport").AddComponent<UIClubsDailyReport>();
		prefab.scoreLabel = prefab.gameObject.AddComponent<UILabel>();
		prefab.contributionLabel = prefab.gameObject.AddComponent<UILabel>();
		GameObject scene = new GameObject("ClubSceneManager");
		scene.AddComponent<FrameSkipper>();
		scene.AddComponent<ClubSceneManager>();
		Heard heard = Listen("OnClubSyncResponse");

		// Posting OnDataReady is expected to start the first sync, which reports the player's club
		// and member info.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnDataReady");
		Assert.True(Pump(() => heard.all.Count == 1));
		Assert.True(ClubManager.userClubInfo.isUserClub);
		Assert.NotNull(ClubManager.userClubInfo.userMemberInfo);

		ClubManager.contribute(600, ContributionCondition.BIG_WIN);
		Assert.True(Pump(() => heard.all.Count == 2));
		Assert.Equal(600m, ClubManager.userClubInfo.score);
		Assert.Equal(1, Clubs.clubUserRank);
		Assert.Equal(1, Clubs.availableClubMilestoneBonus);
		decimal credits = App.Player.credits;
		Clubs.collectClubMilestoneBonus(1);
		Clubs.collectClubMilestoneBonus(1);
		// Collecting the same milestone twice adds its 15 credits only once, and no bonus remains
		// afterwards.
		Assert.Equal(credits + 15, App.Player.credits);
		Assert.Equal(0, Clubs.availableClubMilestoneBonus);
		Clubs.ClubsWelcomeBonusCollect();

		// After RollOver the next forced sync should move today's 600 into prevScore. The rank and
		// MVP bonuses then add up to 50000 + 10000 = 60000, with the second rank collection adding
		// nothing.
		server.RollOver();
		Clubs.sync(true);
		Assert.True(Pump(() => heard.all.Count == 3));
		Assert.True(ClubManager.hasRolledOver);
		Assert.Equal(0m, ClubManager.userClubInfo.score);
		Assert.Equal(600m, ClubManager.userClubInfo.prevScore);
		Assert.Equal(50000m, Clubs.availableClubRankBonus);
		Assert.Equal(10000m, Clubs.availableClubMvpBonus);
		Assert.NotNull(MonoSingletonSelfGenerating<ChallengeManager>.Instance.getChallengeResult());
		credits = App.Player.credits;
		Clubs.collectClubRankBonus();
		Clubs.collectClubRankBonus();
		Clubs.collectClubMvpBonus();
		Assert.Equal(credits + 60000, App.Player.credits);

		Assert.Null(UnityEngine.Object.FindObjectOfType<UIClubsDailyReport>());
		// The daily report opens only after about 3 s, showing yesterday's 600 as both score and
		// contribution.
		EngineHost.Advance(3f);
		UIClubsDailyReport report = UnityEngine.Object.FindObjectOfType<UIClubsDailyReport>();
		Assert.NotNull(report);
		Assert.Equal("600", report.scoreLabel.text);
		Assert.Equal("600", report.contributionLabel.text);
	}

	[Fact]
	public void K3_LeaderboardsWithRankRewards()
	{
		// bob contributes 900 on the first day and 100 on the second. The player contributes 300
		// and then 200, so the player's club leads today with 200 but was second yesterday behind
		// bob's 900.
		Call("PUT", "/api/clubs/bob", new Dictionary<string, object> { { "contribution", 900 } }, "bob");
		Heard heard = Listen("OnClubSyncResponse", "OnClubLeaderboardResponse");
		ClubManager.contribute(300, ContributionCondition.LEVEL_UP);
		Assert.True(Pump(() => heard.all.Count == 1));
		server.RollOver();
		Call("PUT", "/api/clubs/bob", new Dictionary<string, object> { { "contribution", 100 } }, "bob");
		ClubManager.contribute(200, ContributionCondition.LEVEL_UP);
		Assert.True(Pump(() => heard.all.Count == 2));

		Clubs.GetLeaderboards();
		Assert.True(Pump(() => heard.all.Count == 3));
		Assert.True((bool)heard.all[2]["success"]);
		List<ClubStat> today = Clubs.leaderboard;
		Assert.Equal(ClubManager.userClubInfo.publicId, today[0].publicId);
		Assert.True(today[0].isUserClub);
		Assert.Equal(50000m, today[0].bonus);
		Assert.Equal(100, today[1].score);
		Assert.Equal(25000m, today[1].bonus);
		Assert.Equal(1, ClubManager.userClubInfo.rank);
		ClubStat yesterdayTop = Clubs.getLeaderboardPrev(1)[0];
		Assert.Equal(900, yesterdayTop.score);
		Assert.Equal(today[1].publicId, yesterdayTop.publicId);
		Assert.False(yesterdayTop.isUserClub);
		Assert.Equal(2, Clubs.clubPrevLeaderboardRank);
	}

	[Fact]
	public void Sync_PointsOfAFailedSyncOrAddedInFlightStayQueued()
	{
		Heard heard = Listen("OnClubSyncResponse");
		// With the server stopped the 300 fails to sync. After restart the 200 and 100 follow, and
		// a forced sync is expected to report 300 + 200 + 100 = 600.
		server.Stop();
		ClubManager.contribute(300, ContributionCondition.LEVEL_UP);
		Assert.True(Pump(() => heard.all.Count == 1));
		server.Start();
		ClubManager.contribute(200, ContributionCondition.LEVEL_UP);
		ClubManager.contribute(100, ContributionCondition.LEVEL_UP);
		Assert.True(Pump(() => heard.all.Count == 2));
		Clubs.sync(true);
		Assert.True(Pump(() => heard.all.Count == 3));
		Assert.Equal(600m, ClubManager.userClubInfo.score);
	}

	[Fact]
	public void Sync_20SecondsWhilePendingAnd5MinutesAfterASuccess()
	{
		Heard heard = Listen("OnClubSyncResponse");
		// A second sync while one is pending sends nothing. Moving time back 21 s passes the 20 s
		// limit, so the third call sends again, for two requests in all.
		Clubs.sync();
		Clubs.sync();
		ShiftSyncTime(TimeSpan.FromSeconds(-21));
		Clubs.sync();
		Assert.True(Pump(() => heard.all.Count == 2));
		Frames(10);
		Assert.Equal(2, Count(SyncRequest));

		// Within 5 minutes of a success a sync answers with a notification but makes no request;
		// six minutes later it sends a third.
		Clubs.sync();
		Assert.Equal(3, heard.all.Count);
		Assert.Equal(2, Count(SyncRequest));
		ShiftSyncTime(TimeSpan.FromMinutes(-6));
		Clubs.sync();
		Assert.True(Pump(() => heard.all.Count == 4));
		Assert.Equal(3, Count(SyncRequest));
	}

	[Fact]
	public void Milestones_AroundTheThresholds()
	{
		// 500 is the first threshold: one point below stays at milestone 1. Milestone 13 has no
		// reward.
		Assert.Equal(1, Clubs.getMilestoneFromClubsScore(499));
		Assert.Equal(2, Clubs.getMilestoneFromClubsScore(500));
		Assert.Equal(12, Clubs.getMilestoneFromClubsScore(5000000));
		Assert.Equal(0m, Clubs.getMilstoneScore(0));
		Assert.Equal(1000000m, Clubs.getMilstoneScore(13));
		Assert.Equal(0m, Clubs.getRewardForMilestone(13));
	}

	[Fact]
	public void NumRewards_WelcomeBonusThenMilestones()
	{
		// Before any sync no reward is counted; after one sync the welcome bonus counts as 1 until
		// it is collected, and 1200 points are expected to open two milestone bonuses.
		Assert.Equal(0, ClubManager.numRewards);
		Heard heard = Listen("OnClubSyncResponse");
		Clubs.sync();
		Assert.True(Pump(() => heard.all.Count == 1));
		Assert.Equal(1, ClubManager.numRewards);
		Clubs.ClubsWelcomeBonusCollect();
		Assert.Equal(0, ClubManager.numRewards);
		ClubManager.contribute(1200, ContributionCondition.PURCHASE_PACKAGE);
		Assert.True(Pump(() => heard.all.Count == 2));
		Assert.Equal(2, ClubManager.numRewards);
	}
}
