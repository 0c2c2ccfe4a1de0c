/*
 * Drives the scripted debug panel end to end. Open loads a scene, lets the instantiator build the
 * panel, taps DEBUG and caches the generated content. The helpers then find sections, buttons and
 * caption rows inside that content, opening a collapsed section before searching it. Each test
 * taps cheat buttons and checks both the game state they change (player, clock, reel engine, ads,
 * sales, bonuses) and the labels the panel shows back. Open must run first in every test, because
 * content stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The debug panel as the game makes it: the scene's instantiator creates the panel, a tap on DEBUG
// generates the content, and each test taps the panel's own buttons.
public class DebugPanelTests : ServerTest
{
	/// <summary>
	/// Set by Open and read by every helper; it is only valid after the DEBUG tap has generated the
	/// panel.
	/// </summary>
	ScriptedDebugPanelContent content;

	/// <summary>
	/// Order matters here. The player is forgotten and the machine chosen before the scene loads,
	/// and the symbol atlas exists before the instantiator's first frame so the panel can pick it
	/// up.
	/// </summary>
	void Open(string scene, string machine = "classic7s")
	{
		// Starts each test with a fresh player, which is why D1 can expect 50000 credits and level
		// 1 before its first tap.
		App.ForgetPlayer();
		LevelManager.Instance.SetCurrentLevel(machine, false);
		// Without this the instantiator may skip creating the panel, and the DEBUG lookup below
		// would find nothing.
		ScriptedDebugPanelInstantiator.SetDontShow(false);
		EngineHost.LoadLevel(scene);
		// The atlas holds a single sprite, "h1", which is the first symbol the reel cheat buttons
		// cycle to in D4.
		UIAtlas symbols = new GameObject("Symbols").AddComponent<UIAtlas>();
		symbols.spriteList.Add(new UIAtlas.Sprite { name = "h1" });
		new GameObject("Debug").AddComponent<ScriptedDebugPanelInstantiator>().symbolsAtlas = symbols;
		// One frame lets the instantiator build "Scripted Debug Panel" before its DEBUG child is
		// looked up by path.
		EngineHost.Frame();
		EngineHost.Tap(GameObject.Find("Scripted Debug Panel/DEBUG"));
		content = ScriptedDebugPanel.Instance.Content;
	}

	CollapsableSection Section(string title)
	{
		// Sections are direct children of the sections table, named by their title; Find returns
		// null for an unknown title, so the GetComponent call then throws.
		CollapsableSection section = content.SectionsTable.transform.Find(title).GetComponent<CollapsableSection>();
		// The header is tapped only when the section is closed, so calling Section repeatedly
		// never collapses a section that is already open.
		if (!section.isOpen)
		{
			EngineHost.Tap(section.header.gameObject);
		}
		return section;
	}

	// Taps the section's n-th button with this text.
	NiceButton Tap(string section, string text, int n = 0)
	{
		// Matches the label text exactly, including spaces and line breaks (" + ",
		// "Chartboost\nOnly: OFF"). The n-th match is taken in hierarchy order, and ElementAt
		// throws if there are n or fewer matches.
		NiceButton button = Section(section).contentsTable.GetComponentsInChildren<NiceButton>().Where(b => b.label.text == text).ElementAt(n);
		EngineHost.Tap(button.gameObject);
		return button;
	}

	// The row next to the text row with this caption: its value after it, its checkbox before it.
	Transform Next(string section, string caption, int offset)
	{
		// Caption rows are UILabels named "Text"; First throws if no row in the opened section has
		// exactly this caption.
		Transform row = Section(section).contentsTable.GetComponentsInChildren<UILabel>().First(l => l.name == "Text" && l.text == caption).transform;
		// Finds the caption's sibling index by enumerating the parent's children, then steps by
		// offset: +1 gives the value label after it, -1 the checkbox before it.
		return row.parent.GetChild(Array.IndexOf(row.parent.Cast<Transform>().ToArray(), row) + offset);
	}

	string Value(string section, string caption)
	{
		return Next(section, caption, 1).GetComponent<UILabel>().text;
	}

	void Check(string section, string caption)
	{
		EngineHost.Tap(Next(section, caption, -1).gameObject);
	}

	/// <summary>
	/// HUD objects sit under "Other Debugs" and are found by full path, so they only exist after
	/// their toggle button has been tapped.
	/// </summary>
	static string Hud(string name)
	{
		return GameObject.Find("Scripted Debug Panel/Other Debugs/" + name).GetComponentInChildren<UILabel>().text;
	}

	[Fact]
	public void D1_PlayerCheatsChangeThePlayerAndItsLabels()
	{
		Open("slots_MainMenu");
		Assert.Equal("50000", Value("Player", "Credits:"));
		// 50000 plus half is 75000. The following -50% halves that to 37500, so +bet must add 100
		// for the balance to reach 37600.
		Tap("Player", "+50%");
		Assert.Equal(75000m, App.Player.credits);
		Tap("Player", "-50%");
		Tap("Player", "+bet");
		Assert.Equal(37600m, App.Player.credits);
		Assert.Equal("37600", Value("Player", "Credits:"));
		Tap("Player", " + ");
		Assert.Equal(2, App.Player.level);
		Assert.Equal("2", Value("Player", "Level"));
		// The Store section has its own " + " button; the level it raises is the VIP level, shown
		// under "Vip Level : ".
		Tap("Store", " + ");
		Assert.Equal("2", Value("Store", "Vip Level : "));
		string id = App.Player.id;
		// Writes a wall post to this player's profile on the test server, so there is something
		// for Reset Player to clear.
		Call("PUT", "/api/social/wall_posts", new Dictionary<string, object> { { "user_id", "bob" }, { "membership_id", Member(id, "Alice") }, { "message", "Hi" } });
		SocialManager.Instance.GetPlayerProfile();
		// The player id must survive the reset while its server-side data is wiped.
		Tap("Player", "Reset Player");
		Assert.Equal(id, App.Player.id);
		Assert.True(Pump(() => ((List<object>)Call("GET", "/api/social/profile", new Dictionary<string, object> { { "user_id", id } })["wall_posts"]).Count == 0));
		// More than 3 seconds after the reset, the game asks to quit.
		EngineHost.Advance(3.1f);
		Assert.True(EngineHost.QuitRequested);
		// Only forgetting the player produces a new id; the reset alone does not.
		App.ForgetPlayer();
		Assert.NotEqual(id, App.Player.id);
	}

	[Fact]
	public void D2_DayButtonsMoveTheDateAndTimeScaleButtonsSetTheScale()
	{
		Open("slots_MainMenu");
		Tap("Date & Time", "+21");
		// Index 1 picks the second "-1" button in the section, so the net change is +21 - 1 = +20
		// days.
		Tap("Date & Time", "-1", 1);
		// The 19.99 to 20.01 day window absorbs the real time that passes between the two clock
		// reads.
		Assert.InRange((DateTimeCheat.UtcNow - DateTime.UtcNow).TotalDays, 19.99, 20.01);
		Assert.EndsWith("(+20 days)", Value("Date & Time", "Simulated Date:"));
		Tap("Date & Time", "RESET");
		Assert.DoesNotContain("days", Value("Date & Time", "Simulated Date:"));
		Tap("Date & Time", ".25");
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal(".25", Value("Date & Time", "TimeScale "));
	}

	[Fact]
	public void D4_ReelCheatsForceFlagsAndSampling()
	{
		Open("SlotMachine", "theFruit");
		SlotsEngine engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		// The reel button starts at "??"; the first tap moves it to "h1", the only sprite in the
		// atlas Open created.
		NiceButton reel = Tap("Reel Cheats", "??");
		Assert.Equal("h1", reel.label.text);
		Assert.True(reel.background.gameObject.activeSelf);
		// Nine more taps walk through the remaining symbols to "bo", whose background is hidden;
		// after that come "fs" and then "??" again.
		for (int i = 0; i < 9; i++)
		{
			EngineHost.Tap(reel.gameObject);
		}
		Assert.Equal("bo", reel.label.text);
		Assert.False(reel.background.gameObject.activeSelf);
		EngineHost.Tap(reel.gameObject);
		Assert.Equal("fs", reel.label.text);
		EngineHost.Tap(reel.gameObject);
		Assert.Equal("??", reel.label.text);
		// A twelfth tap brings the first reel back to "h1", which the fixed line below relies on.
		EngineHost.Tap(reel.gameObject);
		Check("Reel Cheats", "Use Fixed Line");
		Assert.True(engine.debugForceFixed);
		// Only the first reel was set; the four untouched reels stay null, not "??".
		Assert.Equal(new string[] { "h1", null, null, null, null }, engine.debugFixedResults);
		Check("Reel Cheats", "Big Wins");
		Check("Reel Cheats", "Get Jackpot Symbols");
		Assert.True(engine.debugGetBigWins && engine.debugGuaranteeJackpotSymbols);
		Check("Reel Cheats", "Get Free Spins (fs)");
		Assert.True(engine.debugForceFreespin);
		Tap("Reel Cheats", "Make All Fruit Scatter");
		// The fixed results and the reel button labels must stay in step after the scatter button
		// rewrites every reel.
		Assert.Equal(engine.debugFixedResults, Get<List<NiceButton>>(content, "reelButtons").Select(b => b.label.text));
		Assert.All(engine.debugFixedResults, s => Assert.Contains(s, new[] { "02", "03", "04", "05", "06" }));

		Tap("Sampling", "Sample 10k Plays");
		// Sampling hides the sections table while it runs.
		Assert.False(content.SectionsTable.gameObject.activeSelf);
		EngineHost.Advance(0.1f);
		// Sampling has not finished by 0.1 seconds of simulated time, but all 10000 spins are in
		// by 0.3 seconds.
		Assert.Equal(0, engine.machine.sampledSpins);
		EngineHost.Advance(0.2f);
		Assert.Equal(10000, engine.machine.sampledSpins);

		// MakeSamplerButtons builds its buttons from this prefab, so the prefab must exist before
		// the component is added and before the frame that follows.
		EngineHost.CreatePrefab("prefabs/Generic Button").AddComponent<NiceButton>();
		CollapsableSection sampler = new GameObject("Sampler").AddComponent<MakeSamplerButtons>().GetComponent<CollapsableSection>();
		EngineHost.Frame();
		EngineHost.Tap(sampler.header.gameObject);
		// Raising the bet level to 1 here shows the sampler buttons act on the same machine as the
		// panel.
		EngineHost.Tap(sampler.contentsTable.transform.Find("Increment").gameObject);
		Assert.Equal(1, engine.machine.betLevel);
		EngineHost.Tap(sampler.contentsTable.transform.Find("1000").gameObject);
		EngineHost.Advance(0.3f);
		// The 1000-spin run adds to the earlier 10000, giving 11000.
		Assert.Equal(11000, engine.machine.sampledSpins);
	}

	[Fact]
	public void D5_HudsShowTracesPlayerInfoBlazingFactoryAndSlotsEngine()
	{
		Open("SlotMachine", "blazingFactory");
		// From 50000 starting credits this adds 500, which the credit trace must report as "+500 =
		// 50500".
		App.Player.AddCredits(500);
		MonoSingletonSelfGenerating<ClubManager>.Instance.DebugTraceClubPoints.Enqueue("club points +40");
		Tap("Debug HUDs", "See Added Credits Trace");
		Tap("Debug HUDs", "See Club Points Trace");
		Tap("Debug HUDs", "Player Info HUD");
		Tap("Blazing Factory", "Blazing HUD");
		Tap("Blazing Factory", "PARS sheet calc");
		Tap("Debug HUDs", "Slots Engine");
		// The HUDs are read only after more than a second of simulated time has passed since they
		// were switched on.
		EngineHost.Advance(1.1f);
		Assert.Contains("+500 = 50500", Hud("CREDIT GAINS"));
		Assert.Contains("club points +40", Hud("CLUB POINTS GAINS"));
		Assert.Contains("device id: " + App.Player.uuid, Hud("Random HUD"));
		Assert.Contains("37.50%", Hud("Blazing HUD"));
		Assert.True(Logged("PARS cycle 15625, hits 645, RTP 37.50%"));
		// The Slots Engine text starts with the machine name, bet level 0 and a play price of 100.
		Assert.StartsWith("machine: BlazingFactory\nbet level: 0\nplay price: 100", content.debugSlotsEngine.label.text);
	}

	[Fact]
	public void D6_AddAndRemoveADLogFilter()
	{
		Open("slots_MainMenu");
		// The filter text field is found by its label name "TextField" inside the D.Log section.
		UILabel field = Section("D.Log").contentsTable.GetComponentsInChildren<UILabel>().First(l => l.name == "TextField");
		field.text = "Sales";
		Tap("D.Log", "Add Filter");
		Assert.Equal(new[] { "Sales" }, D.typeList);
		Assert.Equal("Sales", Value("D.Log", "D.Log Existing Filters:"));
		// The field is found again and refilled so Remove Filter reads "Sales" whatever Add Filter
		// left in the field.
		Section("D.Log").contentsTable.GetComponentsInChildren<UILabel>().First(l => l.name == "TextField").text = "Sales";
		Tap("D.Log", "Remove Filter");
		Assert.Empty(D.typeList);
	}

	[Fact]
	public void D9_AdsSwitchesFlipAndStatusPanelsListProviders()
	{
		Open("slots_MainMenu");
		// Turning on Chartboost-only forces that provider and paints the switch red.
		NiceButton chartboost = Tap("Ads", "Chartboost\nOnly: OFF");
		Assert.True(AdsWrapper.ChartboostForced());
		Assert.Equal(Color.red, chartboost.background.color);
		Tap("Ads", "Applovin\nOnly: OFF");
		// The two "Only" switches exclude each other: turning Applovin on turns Chartboost off and
		// resets its label to OFF.
		Assert.True(AdsWrapper.ApplovinForced() && !AdsWrapper.ChartboostForced());
		Assert.Equal("Chartboost\nOnly: OFF", chartboost.label.text);
		// The Applovin switch is now found by its new "ON" text, and tapping it clears the force.
		Tap("Ads", "Applovin\nOnly: ON");
		Assert.False(AdsWrapper.ApplovinForced());

		Tap("Plugin Tracker", "Non-Buyer Score +10");
		Assert.Equal(10, AdsNonBuyerScore.Instance.Score);
		Assert.Contains("Chartboost: not running", Hud("Tracker HUD"));
		Assert.Contains("Non Buyer Score: 10", Hud("Tracker HUD"));
		// The Purchases button changes what the Tracker HUD lists, here the store's billing
		// status.
		Tap("Plugin Tracker", "Purchases");
		Assert.Contains("Store: no billing", Hud("Tracker HUD"));
	}

	[Fact]
	public void D3_StoreCheatsAdvanceSalesGrantLtosAndPurchasesStayUnpaid()
	{
		Open("slots_MainMenu");
		SalesHandler sales = DefaultHandler<SalesHandler>.Instance;
		// Cleared before any Store tap, so "SHOW NEXT!" starts from an unmodified sale
		// progression.
		sales.hackedProgression = false;
		SaleWindowManager manager = new GameObject("Sales").AddComponent<SaleWindowManager>();
		// The sale window starts inactive; showing the next sale must activate it.
		manager.saleWindow = Inactive("Sale Window").AddComponent<SaleWindow>();
		EngineHost.CreatePrefab("ConnectionlessPopups/SubscriptionWindow").AddComponent<SubscriptionWindow>();
		Tap("Store", "Sales: SHOW NEXT!");
		Assert.Equal(SaleType.non_purchasers_reminder, sales.currentSale.saleType);
		Assert.True(manager.saleWindow.gameObject.activeSelf);
		// A subscription window prefab is available yet must not be opened by showing a sale.
		Assert.False(UnityEngine.Object.FindObjectOfType<SubscriptionWindow>());
		Tap("Store", "1-Minute Sale: SHOW NEXT!");
		Assert.Equal(SaleType.day_one_weekend_vip_sale, sales.currentSale.saleType);
		// A 1-minute sale must expire between 50 and 61 seconds from now.
		Assert.InRange((sales.currentSale.expirationTime - DateTime.UtcNow).TotalSeconds, 50, 61);

		TimedSalesHandler ltos = DefaultHandler<TimedSalesHandler>.Instance;
		Tap("Store", "5x Jackpot");
		Assert.Equal(SaleType.TimedSale1_Jackpot, ltos.GetFirstActiveLTO(false).saleType);
		Tap("Store", "Reset Normal LT Perks");
		Assert.Null(ltos.GetFirstActiveLTO(false));

		decimal credits = App.Player.credits;
		// The purchase request reaches the proxy as "no_ads_upgrade", yet no credits or purchase
		// total are recorded, since it is never paid.
		Tap("Store", "Remove Ads: PURCHASE!");
		Assert.Equal("no_ads_upgrade", PurchaseProxy.Requests.Last());
		Assert.Equal(credits, App.Player.credits);
		Assert.Equal(0f, App.Player.TotalPurchase);
	}

	[Fact]
	public void D7_DailyGoalsLoginStreakAchievementsAndGameEvents()
	{
		Open("slots_MainMenu");
		DailyGoalsManager goals = MonoSingletonSelfGenerating<DailyGoalsManager>.Instance;
		DailyGoalsPopup popup = EngineHost.CreatePrefab("ConnectionlessPopups/DailyGoalsPopup").AddComponent<DailyGoalsPopup>();
		// The popup gets exactly three goal labels, one for each of the three goals checked after
		// Complete A Tier.
		popup.goalLabels = new[] { Label(popup), Label(popup), Label(popup) };
		Tap("Daily Goals", "New Day");
		// Each label reads "description: current value, reward amount" for the goal at the same
		// index.
		Assert.Equal(goals.TodaysGoals.Select(g => g.defaultDescription + ": " + g.currentGoalValue + ", reward " + g.currentReward),
			UnityEngine.Object.FindObjectOfType<DailyGoalsPopup>().goalLabels.Select(l => l.text));
		Tap("Daily Goals", "Complete A Tier");
		// One tap completes only the first goal.
		Assert.Equal(new[] { true, false, false }, goals.TodaysGoals.Select(g => g.completed));

		Tap("Achievement Levels", "Advance Day");
		Tap("Achievement Levels", "Do Login");
		// After Advance Day and Do Login, the login streak spans 2 days from start to next.
		Assert.Equal(2, Math.Round((ChallengeTracker.Instance.loginStreakNext - ChallengeTracker.Instance.loginStreakStart).TotalDays));
		Tap("Achievement Levels", "Finish Achiev Lev");
		Assert.Equal(1, MonoSingletonSelfGenerating<AchievementLevelingManager>.Instance.CurrentLevelIndex);

		GameEventsManager events = new GameObject("Events").AddComponent<GameEventsManager>();
		Tap("Game Events", "+10 Tickets");
		// Tickets go from 0 to 10 and back down to 1.
		Tap("Game Events", "-9 Tickets");
		Assert.Equal(1, events.tickets);
	}

	[Fact]
	public void D8_ResetsMakeBonusesCollectableAndClearSavedProgress()
	{
		Open("slots_MainMenu");
		BonusWheelManager wheel = new GameObject("Wheel").AddComponent<BonusWheelManager>();
		// Both timers are pushed two hours ahead so that "Reset All Bonuses" has something to
		// clear.
		PlayerPrefs.SetString(BonusWheelManager.NEXT_SPIN_KEY, DateTime.UtcNow.AddHours(2).ToString());
		PlayerPrefs.SetString(BonusCollect.NEXT_COLLECT_KEY, DateTime.UtcNow.AddHours(2).ToString());
		PlayerPrefs.SetInt(MoreGamesBonusManager.PENDING_KEY, 500);
		Tap("Resets", "Reset All Bonuses");
		Assert.True(wheel.FreeSpinAvailable && BonusCollect.CanCollect());
		// The reset also removes the 500 pending more-games bonus, so nothing is left to collect
		// there.
		Assert.False(MoreGamesBonusManager.CanCollect);
		Tap("Resets", "Bonus Collect: 30sec Reset");
		// The 30-second reset sets a new wait, so the wheel's free spin is no longer available
		// right away.
		Assert.False(wheel.FreeSpinAvailable);

		// The saved data maps a machine name to its count, so "Pharaoh:3" is one entry to clear.
		PlayerPrefs.SetString(BigWinCollectionsManager.PREFS_KEY, "Pharaoh:3");
		BigWinCollectionsManager.reloadData();
		Tap("Resets", "Clear 3-Star");
		Assert.Empty(BigWinCollectionsManager.machineNameToCollectedNumber);

		MachineLeveling leveling = new GameObject("Leveling").AddComponent<MachineLeveling>();
		string machine = LevelManager.getLevelNames()[0];
		PlayerPrefs.SetInt("MachineLevel_" + machine, 4);
		Tap("Resets", "Reset Machine Levels");
		// A machine saved at level 4 reads back as level 1 after the reset.
		Assert.Equal(1, leveling.getMachineLevel(machine));

		new GameObject("Friday").AddComponent<VipFridayGift>();
		decimal credits = App.Player.credits;
		Tap("Resets", "Send VIP Friday Gift");
		// The VIP Friday gift pays exactly 10000 credits.
		Assert.Equal(credits + 10000, App.Player.credits);

		EngineHost.CreatePrefab("ConnectionlessPopups/UIClubsDailyReport").AddComponent<UIClubsDailyReport>();
		Tap("Resets", "Show Club Report");
		Assert.True(UnityEngine.Object.FindObjectOfType<UIClubsDailyReport>());
		Tap("Resets", "Tell BonusWheelManager to STFU");
		// The BonusWheelManager button deactivates the wheel's GameObject instead of destroying
		// it.
		Assert.False(wheel.gameObject.activeSelf);
	}
}
