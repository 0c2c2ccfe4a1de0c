/*
 * Tests for the store and bonus features. Each test drives the game code through its
 * notifications, the faked engine clock and saved preferences, then checks prizes, prices, window
 * visibility and what reaches the test server. The constructor clears shared static state first,
 * so no test sees another test's player, configuration, pending notifications or tap count.
 * Helpers post notifications, build the lobby's bonus windows and describe which of those windows
 * are showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using pririto.plugins;
using UnityEngine;
using Xunit;

// Store and bonuses: the vault, limited time perks, sales, the Valentine's gift, the login
// bonus and the currency analytics.
public class StoreTests : ServerTest
{
	/// <summary>
	/// Static fields persist across tests in the same process, so each one is reset here: the
	/// player, tracker and configuration are nulled, the forced login popup is off, and the vault
	/// is marked uninitialised.
	/// </summary>
	public StoreTests()
	{
		Static(typeof(App), "player", null);
		Static(typeof(App), "tracker", null);
		Static(typeof(App), "configuration", null);
		Static(typeof(LoginManager), "simulateForceShow", false);
		Static(typeof(TheVaultController), "_initialized", false);
		LocalNotificationsPlugin.Pending.Clear();
		NativeCallbacks.taps = 0;
	}

	/// <summary>
	/// Posts with a null sender, the way game code broadcasts to every observer of the name.
	/// </summary>
	static void Post(string name, Hashtable data = null)
	{
		NotificationCenter.DefaultCenter.PostNotification(null, name, data);
	}

	/// <summary>
	/// Reports one win or purchase to the vault; isSpin marks it as coming from a spin rather than
	/// another credit source.
	/// </summary>
	static void VaultPurchase(decimal amount, bool isSpin = false)
	{
		Post("IncreaseVaultPrize", new Hashtable { { "amount", amount }, { "isSpin", isSpin } });
	}

	[Fact]
	public void S1_NewVaultPicksItsTierFromPurchasesAndResetsAfterSevenDays()
	{
		// A fresh non-purchaser starts at the 2.99 tier with a 90000 prize.
		TheVaultController vault = MonoSingletonSelfGenerating<TheVaultController>.Instance;
		Assert.Equal(2.99f, vault.GetVaultPricePoint());
		Assert.Equal("slots_vault_0299", vault.GetVaultPurchaseId());
		Assert.Equal(90000m, vault.GetVaultPrize());
		// A second controller is destroyed within about five seconds, so only one vault stays
		// alive; Unity's overloaded equality makes a destroyed component compare equal to null.
		TheVaultController reloaded = new GameObject("TheVaultController").AddComponent<TheVaultController>();
		EngineHost.Advance(5.1f);
		Assert.True(reloaded == null);
		// Two reminders are scheduled, the second firing 24 hours before the first.
		Assert.Equal(2, LocalNotificationsPlugin.Pending.Count);
		Assert.Equal(LocalNotificationsPlugin.Pending[0].fireDate.AddHours(-24), LocalNotificationsPlugin.Pending[1].fireDate);

		// A 300000 purchase adds 30000, so the prize reads 120000 on day 6, when the vault has not
		// yet reset.
		VaultPurchase(300000m);
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, 6);
		vault.CheckVaultToBeReset();
		Assert.Equal(120000m, vault.GetVaultPrize());
		// On day 7 the vault resets, dropping the non-purchaser one tier to 1.99 with a 60000
		// prize.
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, 7);
		vault.CheckVaultToBeReset();
		Assert.Equal(1.99f, vault.GetVaultPricePoint());
		Assert.Equal(60000m, vault.GetVaultPrize());

		// A purchaser's tier is at their last purchase price, one down per unbought vault.
		App.Player.TotalPurchase = 20f;
		// With a last purchase price of 9.99, the day-14 reset lands on 2.99, not on the last
		// purchase price.
		App.Player.LastPurchasePrice = 9.99f;
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, 14);
		vault.CheckVaultToBeReset();
		Assert.Equal(2.99f, vault.GetVaultPricePoint());
	}

	[Fact]
	public void S1_PrizeGrowsSlowsPastTwiceAndStopsAtTwoAndAHalfWithTheButtonShowingIt()
	{
		// The button is built inactive so its serialized fields can be wired before its enable
		// code runs.
		GameObject go = Inactive("VaultButton");
		TheVaultButton button = go.AddComponent<TheVaultButton>();
		GameObject exclamation = NGUITools.AddChild(go);
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		Set(button, "vaultExclamationIcon", exclamation);
		Set(button, "shakeComponent", go.AddComponent<shake>());
		Set(button, "particlesHighlight", particles);
		go.SetActive(true);
		// The exclamation icon starts hidden while the prize is still at its starting value.
		Assert.False(exclamation.activeSelf);
		TheVaultController vault = MonoSingletonSelfGenerating<TheVaultController>.Instance;

		// A spin-sourced purchase raises the prize only into the 91000 to 92000 range and starts
		// the highlight particles.
		VaultPurchase(100000m, true);
		decimal prize = vault.GetVaultPrize();
		Assert.InRange(prize, 91000m, 92000m);
		Assert.True(particles.isPlaying);
		VaultPurchase(300000m);
		VaultPurchase(300000m);
		// Two 300000 purchases add 30000 each, 60000 in total.
		Assert.Equal(prize + 60000m, vault.GetVaultPrize());
		// After a little over a second, the button shows the exclamation icon for the grown prize.
		EngineHost.Advance(1.1f);
		Assert.True(exclamation.activeSelf);

		VaultPurchase(300000m);
		// The third 300000 purchase adds only 15000, half of what the earlier ones added.
		Assert.Equal(prize + 75000m, vault.GetVaultPrize());
		VaultPurchase(10000000m);
		// The cap is 225000, two and a half times the 90000 starting prize; an oversized purchase
		// clamps to it, and later purchases leave it unchanged.
		Assert.Equal(225000m, vault.GetVaultPrize());
		Assert.True(vault.PrizeMaxedOut());
		VaultPurchase(300000m);
		Assert.Equal(225000m, vault.GetVaultPrize());
	}

	[Fact]
	public void S1_OnlyAPaidVaultPurchaseStartsAFreshVaultOneTierUp()
	{
		// A player whose purchases so far total one 9.99 buy gets a 9.99 vault.
		App.Player.TotalPurchase = 9.99f;
		App.Player.LastPurchasePrice = 9.99f;
		TheVaultController vault = MonoSingletonSelfGenerating<TheVaultController>.Instance;
		Assert.Equal(9.99f, vault.GetVaultPricePoint());
		VaultPurchase(1000000m);
		// At this tier a 1000000 purchase brings the prize to 460000.
		Assert.Equal(460000m, vault.GetVaultPrize());

		// A credits pack at the same price leaves the vault alone; only the vault's own purchase
		// id counts.
		Post("OnPurchaseCompleted", new Hashtable { { "purchase", new PurchaseModel("slots_credits_999", 140000m, 9.99m) } });
		Assert.Equal(460000m, vault.GetVaultPrize());
		// Buying the vault moves it one tier up, to 19.99 with a 720000 prize.
		Post("OnPurchaseCompleted", new Hashtable { { "purchase", new PurchaseModel(vault.GetVaultPurchaseId(), 0m, 9.99m) } });
		Assert.Equal(19.99f, vault.GetVaultPricePoint());
		Assert.Equal(720000m, vault.GetVaultPrize());
	}

	[Fact]
	public void S2_PerksButtonShowsTheFirstActiveOffersTimerAndHidesVipPerksOutsideHighRoller()
	{
		GameObject go = new GameObject("LimitedTimePerks");
		LimitedTimePerksManager perks = go.AddComponent<LimitedTimePerksManager>();
		perks.timerLabel = go.AddComponent<UILabel>();
		perks.buttonGroup = NGUITools.AddChild(go);
		HighRollerManager highRoller = new GameObject("HighRoller").AddComponent<HighRollerManager>();

		// A high-roller perk sale is active, but the button stays hidden until high-roller mode is
		// on.
		TimedSalesHandler.Instance.GrantSale(SaleType.non_spender_high_roller_perk4_sale_1, 0, 0f);
		EngineHost.Advance(1.1f);
		Assert.False(perks.buttonGroup.activeSelf);
		highRoller.SetHighRollerMode(true);
		EngineHost.Advance(1.1f);
		Assert.True(perks.buttonGroup.activeSelf);

		highRoller.SetHighRollerMode(false);
		// With an ordinary LTO sale granted, the button shows outside high-roller mode too.
		TimedSalesHandler.Instance.GrantSale(SaleType.LTO, 0, 0f);
		// Clearing the label first means the assertion below can only pass on text written during
		// this advance.
		perks.timerLabel.text = "";
		EngineHost.Advance(1.1f);
		Assert.True(perks.buttonGroup.activeSelf);
		// The expected prefix implies a countdown a few seconds under three hours.
		Assert.StartsWith("02:59:5", perks.timerLabel.text);

		// Moving the cheat clock a day ahead lets the sale expire, which hides the button.
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, 1);
		EngineHost.Advance(1.1f);
		Assert.False(perks.buttonGroup.activeSelf);
	}

	[Fact]
	public void S3_SaleRoundTripsAndIsValidOnlyForItsAudienceUntilItExpires()
	{
		Sale sale = new Sale { amount = 12345m, expirationTime = DateTimeCheat.UtcNow.AddHours(1), saleType = SaleType.LTO_3, pricePoint = 4.99f, packageIndex = 2 };
		Sale copy = new Sale();
		// The encoded JSON decodes back to a sale with identical string form.
		copy.Decode(Json.Deserialize(sale.Encode()) as Dictionary<string, object>);
		Assert.Equal(sale.ToString(), copy.ToString());
		Assert.True(copy.Valid && copy.IsSeasonalSale && !copy.IsTimedSale);
		// Decode overwrites only the keys it is given: a minimumPriceToPurchase of 0.99 sets the
		// price point to 1.99, and the amount keeps its earlier value.
		copy.Decode(new Dictionary<string, object> { { "minimumPriceToPurchase", "0.99" } });
		Assert.Equal(1.99f, copy.pricePoint);
		Assert.Equal(12345m, copy.amount);

		// Validity depends on the sale type: normal_sale is never valid here, and the
		// non-purchaser reminder is valid only while TotalPurchase is zero.
		copy.saleType = SaleType.normal_sale;
		Assert.False(copy.Valid);
		copy.saleType = SaleType.non_purchasers_reminder;
		Assert.True(copy.Valid);
		App.Player.TotalPurchase = 4.99f;
		Assert.False(copy.Valid);
		// A game_of_the_week sale counts as timed rather than seasonal, and it is valid only once
		// GameOfTheWeek has a level and a future end time.
		copy.saleType = SaleType.game_of_the_week;
		Assert.True(copy.IsTimedSale && !copy.IsSeasonalSale);
		Assert.False(copy.Valid);
		GameOfTheWeek.Instance.levelName = "egypt";
		GameOfTheWeek.Instance.endTime = DateTimeCheat.UtcNow.AddDays(2);
		Assert.True(copy.Valid);
		copy.saleType = SaleType.egypt_sale;
		// An expiration time one second in the past makes the sale invalid.
		copy.expirationTime = DateTimeCheat.UtcNow.AddSeconds(-1);
		Assert.False(copy.Valid);
	}

	/// <summary>
	/// NotificationCenter calls an observer's method by the notification name, so the method below
	/// must be named exactly UpdateVipPreview.
	/// </summary>
	class PreviewListener : MonoBehaviour
	{
		public PurchaseModel seen;

		void UpdateVipPreview(Notification n)
		{
			// Records the pack the previewer announced, so the test can compare it by reference.
			seen = VipPreviewer.LastSelectedPack;
		}
	}

	[Fact]
	public void S3_ReminderWindowShowsTheNearestPackageWithTheVipBonusAndPreviewerPosts()
	{
		// The window starts inactive so its label fields can be set before it runs.
		GameObject go = Inactive("ReminderVipSale");
		ReminderVipSaleWindow window = go.AddComponent<ReminderVipSaleWindow>();
		UILabel[] labels = new UILabel[4];
		string[] fields = { "saleDescriptionLabel", "creditsQuantityLabel", "otherCreditsQuantityLabel", "descriptionVipCredits" };
		// The labels are assigned in the order of fields, which is also the order of the expected
		// texts below.
		for (int i = 0; i < labels.Length; i++)
		{
			labels[i] = Label(window);
			Set(window, fields[i], labels[i]);
		}
		// With 1000 VIP points the bonus is 25%: 60,000 base credits times 1.25 gives the 75,000
		// shown.
		App.Player.VipPonts = 1000;
		Sale sale = new Sale { saleType = SaleType.non_purchasers_reminder, pricePoint = 5.49f, expirationTime = DateTimeCheat.UtcNow.AddHours(1) };
		// A 5.49 price point shows as $4.99, the nearest package.
		window.ShowSale(sale);
		Assert.Equal(new[] { "$4.99", "75,000", "60,000", "Includes your \n+25% VIP Bonus" }, Array.ConvertAll(labels, l => l.text));

		PreviewListener listener = new GameObject("VipPreview").AddComponent<PreviewListener>();
		NotificationCenter.DefaultCenter.AddObserver(listener, "UpdateVipPreview");
		PurchaseModel pack = SalesHandler.GetNearestSalePackage(sale);
		// Selecting a pack posts UpdateVipPreview, and by then the listener can read that same
		// pack from the previewer.
		VipPreviewer.NewPackSelected(pack);
		Assert.Same(pack, listener.seen);
	}

	[Fact]
	public void S3_EnteringTheLobbyShowsTheDaysSale()
	{
		// Clears the cached sales handler, so the lobby picks today's sale afresh.
		Static(typeof(DefaultHandler<SalesHandler>), "instance", null);
		SaleWindowManager manager = new GameObject("Sales").AddComponent<SaleWindowManager>();
		manager.saleWindow = Inactive("Sale Window").AddComponent<SaleWindow>();
		UILabel price = Label(manager.saleWindow);
		Set(manager.saleWindow, "saleDescriptionLabel", price);
		// One frame is enough for the manager to choose a sale and open the window.
		EngineHost.Frame();
		Sale sale = DefaultHandler<SalesHandler>.Instance.currentSale;
		Assert.Contains(sale.saleType, SalesHandler.progression);
		// The day's sale is taken from the progression list and expires at the next UTC midnight.
		Assert.Equal(DateTimeCheat.UtcNow.Date.AddDays(1), sale.expirationTime);
		Assert.True(manager.saleWindow.gameObject.activeSelf);
		Assert.Equal("$1.99", price.text);
	}

	[Fact]
	public void S4_GiftPopupShutPastItsDayCollectSavesAndFlushesUnlessALevelLoads()
	{
		GameObject go = new GameObject("Valentines");
		SpecialValentinesDayManager valentines = go.AddComponent<SpecialValentinesDayManager>();
		valentines.valentinesDayPopup = NGUITools.AddChild(go);
		valentines.valentinesDayPopup.SetActive(false);
		valentines.collectButton = NGUITools.AddChild(valentines.valentinesDayPopup).AddComponent<UIButton>();
		valentines.giftPanel = NGUITools.AddChild(valentines.valentinesDayPopup).AddComponent<UIPanel>();
		valentines.giftPanel.gameObject.SetActive(false);

		// The gift's day (by the device's clock) is long past, so the popup stays shut.
		Post("OnServerSync");
		// On server sync the gift's date is checked, and the popup is not opened.
		EngineHost.Frame();
		Assert.False(valentines.valentinesDayPopup.activeSelf);

		valentines.valentinesDayPopup.SetActive(true); // as the window manager shows it on the day
		// Collecting stores 2 in the season-gift preference and opens the gift panel.
		EngineHost.Tap(valentines.collectButton.gameObject);
		Assert.Equal(2, PlayerPrefs.GetInt("player_prop_season_gift"));
		Assert.True(valentines.giftPanel.gameObject.activeSelf);
		// The collect also saves the player to the server, and the uploaded record carries
		// season_gift 2.
		Assert.True(Pump(() => server.players.ContainsKey(App.Player.id)));
		Assert.Contains("\"season_gift\":2", server.players[App.Player.id]);

		App.Player.Properties.SeasonGift = 0;
		// Once a level load has been announced, the collect button does nothing, so SeasonGift
		// stays 0.
		Post("OnLevelLoadingSoon");
		EngineHost.Tap(valentines.collectButton.gameObject);
		Assert.Equal(0, App.Player.Properties.SeasonGift);
	}

	// The lobby's bonus windows: the wheel in the scene, the popups from their prefabs.
	GameObject LoginScene(string collectType)
	{
		// The configuration's bonus_collect_type decides which bonus window the login flow opens.
		Static(typeof(App), "configuration", new AppConfiguration(new Dictionary<string, object> { { "app", new Dictionary<string, object> { { "bonus_collect_type", collectType } } } }));
		// The lobby loads the player (a new one when none is saved) before its bonus windows open.
		App.ForgetPlayer();
		Assert.NotNull(App.Player);
		GameObject wheel = new GameObject("BonusWheel");
		wheel.AddComponent<BonusWheelManager>().window = NGUITools.AddChild(wheel);
		wheel.GetComponent<BonusWheelManager>().window.SetActive(false);
		// Popups are registered as prefabs, so they exist only once the login flow instantiates
		// them.
		EngineHost.CreatePrefab("ConnectionlessPopups/LoginBonusPopup").AddComponent<LoginBonusPopup>();
		ItemsGrantedWindow granted = EngineHost.CreatePrefab("ConnectionlessPopups/ItemsGrantedWindow").AddComponent<ItemsGrantedWindow>();
		granted.titleLabel = Label(granted);
		granted.creditsLabel = Label(granted);
		CreditsGainedFrictionless hud = EngineHost.CreatePrefab("ConnectionlessPopups/CreditsGainedFrictionless").AddComponent<CreditsGainedFrictionless>();
		hud.titleLabel = Label(hud);
		hud.amountLabel = Label(hud);
		MoreGamesBonusManager moreGames = wheel.AddComponent<MoreGamesBonusManager>();
		moreGames.window = NGUITools.AddChild(wheel);
		moreGames.window.SetActive(false);
		moreGames.amountLabel = moreGames.window.AddComponent<UILabel>();
		// The login manager is added last, after every window and prefab it may open is in place.
		new GameObject("Login").AddComponent<LoginManager>();
		return wheel.GetComponent<BonusWheelManager>().window;
	}

	/// <summary>
	/// Lists the visible bonus windows in a fixed order, with their amounts, so a single string
	/// comparison checks the whole lobby; the prefab popups count when an instance exists at all.
	/// </summary>
	static string Shown(GameObject wheel)
	{
		List<string> shown = new List<string>();
		if (wheel.activeSelf) shown.Add("wheel");
		if (MoreGamesBonusManager.Instance.window.activeSelf) shown.Add("more games " + MoreGamesBonusManager.Instance.amountLabel.text);
		if (UnityEngine.Object.FindObjectOfType<LoginBonusPopup>()) shown.Add("login");
		if (UnityEngine.Object.FindObjectOfType<ItemsGrantedWindow>()) shown.Add("granted " + ItemsGrantedWindow.Instance.creditsLabel.text);
		if (UnityEngine.Object.FindObjectOfType<CreditsGainedFrictionless>()) shown.Add("hud " + CreditsGainedFrictionless.Instance.amountLabel.text);
		return string.Join(", ", shown);
	}

	[Theory]
	[InlineData("BonusWheel", "wheel, hud +30")]
	[InlineData("Login", "login, hud +30")]
	[InlineData("Taps", "more games 500, granted 30")]
	public void S5_EachBonusCollectTypeOpensItsWindowOneAndAHalfSecondsAfterStart(string collectType, string expected)
	{
		// Each case starts with 30 native taps waiting, a returning player id and 500 pending
		// more-games credits.
		NativeCallbacks.taps = 30;
		PlayerPrefs.SetString("player_id", "returning");
		PlayerPrefs.SetInt(MoreGamesBonusManager.PENDING_KEY, 500);
		GameObject wheel = LoginScene(collectType);
		// Nothing shows at 1.4 seconds, and everything shows by 1.6, which puts the opening
		// between the two.
		EngineHost.Advance(1.4f);
		Assert.Equal("", Shown(wheel));
		EngineHost.Advance(0.2f);
		Assert.Equal(expected, Shown(wheel));
		// Every collect type clears the pending taps, whichever window it shows.
		Assert.Equal(0, NativeCallbacks.getTaps());
	}

	[Fact]
	public void S5_ANewPlayersFirstSessionKeepsTheWheelShut()
	{
		// Without a saved player id the player is new, and the first session opens no wheel.
		GameObject wheel = LoginScene("BonusWheel");
		EngineHost.Advance(1.6f);
		Assert.Equal("", Shown(wheel));
		// After reloading the lobby, the same player is no longer in a first session, so the wheel
		// opens.
		EngineHost.LoadLevel("slots_MainMenu");
		wheel = LoginScene("BonusWheel");
		EngineHost.Advance(1.6f);
		Assert.Equal("wheel", Shown(wheel));
	}

	[Fact]
	public void S5_SimulateStartForcesTheWheelWithoutAFreeSpin()
	{
		// The next free spin is two hours away, so the normal start shows nothing.
		PlayerPrefs.SetString(BonusWheelManager.NEXT_SPIN_KEY, DateTime.UtcNow.AddHours(2).ToString());
		GameObject wheel = LoginScene("BonusWheel");
		EngineHost.Advance(2f);
		Assert.Equal("", Shown(wheel));
		// A forced start opens the wheel anyway and credits 65 through the HUD.
		LoginManager.SimulateStart(true);
		EngineHost.Advance(1.6f);
		Assert.Equal("wheel, hud +65", Shown(wheel));
	}

	[Fact]
	public void S6_SumsPerEventWeightsRtpAndUploadsAfterThreeMinutesClearingTheTotals()
	{
		// Seeds stored totals under an older economy version, with the last upload four minutes
		// ago.
		new DataStoring().SaveData(new Dictionary<string, object> { { "Slots Spin Spend", 999 } }, "CurrencyTracker");
		PlayerPrefs.SetString("CurrencyTrackerLastEconomyVersion", "0.9");
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", DateTime.UtcNow.AddMinutes(-4).ToString());
		// While offline, events are only summed in local storage.
		EngineHost.SetReachability(NetworkReachability.NotReachable);
		foreach (string[] e in new[] { new[] { "Slots Spin Spend", "50" }, new[] { "Slots Spin Win", "125" }, new[] { "Slots Spin Spend", "50" }, new[] { "Slots Spin Win", "25" }, new[] { "Slots Free Spin Win", "70" } })
		{
			App.Tracker.trackEvent(e[0], "amount", e[1]);
		}
		Dictionary<string, object> sums = new DataStoring().LoadData("CurrencyTracker") as Dictionary<string, object>;
		// The seeded 999 is gone from the spend total, which is only 50 + 50 = 100; wins are 125 +
		// 25 = 150, and free-spin wins are 70.
		Assert.Equal("100,150,70", string.Join(",", sums["Slots Spin Spend"], sums["Slots Spin Win"], sums["Slots Free Spin Win"]));

		EngineHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		string stamp = PlayerPrefs.GetString("CurrencyTrackerLastUpdate");
		// Back online, the next events trigger an upload, since more than three minutes have
		// passed; a changed last-update stamp shows it finished.
		App.Tracker.trackEvent(Events.PERIODIC_CREDITS, "amount", "1000");
		App.Tracker.trackEvent("Slots Spin Spend", "amount", "5");
		Pump(() => PlayerPrefs.GetString("CurrencyTrackerLastUpdate") != stamp);
		Dictionary<string, object> sent = Json.Deserialize(Assert.Single(server.events)) as Dictionary<string, object>;
		// The upload carries the totals from before the 5 spend, plus PERIODIC_CREDITS, economy
		// version 1.0 and a non-purchaser flag.
		Assert.Equal("[{\"Slots Spin Spend\":100,\"Slots Spin Win\":150,\"Slots Free Spin Win\":70,\"PERIODIC_CREDITS\":1000},\"1.0\",false]", Json.Serialize(new object[] { sent["data"], sent["economy"], sent["purchaser"] }));
		// The weighted data holds two spins for the RTP entry and one 1000 collect for the bonus
		// average.
		Assert.Equal("{\"Slots Weighted Spin RTP\":{\"weight\":2,\"f_amount\":3},\"Average Bonus Collect\":{\"weight\":1,\"amount\":1000}}", Json.Serialize(sent["weighted_data"]));
		// Only the spend tracked after the upload remains stored.
		Assert.Equal("{\"Slots Spin Spend\":5}", Json.Serialize(new DataStoring().LoadData("CurrencyTracker")));

		// Another event within three minutes of the upload sends nothing more.
		App.Tracker.trackEvent(Events.OUT_OF_CREDITS, "amount", "0");
		EngineHost.Advance(1f);
		Assert.Single(server.events);
	}

	[Fact]
	public void ServerAbsent_FlushFailsWithAWarningAndTheUploadedTotalsAreDroppedAnyway()
	{
		server.Stop();
		// With the server stopped, the flush request fails and logs a warning.
		DefaultHandler<ServerHandler>.Instance.RequestDataFlush();
		// The last update is backdated four minutes so that the next event starts an upload.
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", DateTime.UtcNow.AddMinutes(-4).ToString());
		App.Tracker.trackEvent("Slots Spin Spend", "amount", "50");
		// The spend is stored before the upload is attempted.
		Assert.NotEmpty(new DataStoring().LoadData("CurrencyTracker") as Dictionary<string, object>);
		Assert.True(Pump(() => Logged("data flush failed") && Logged("POST /api/events failed")));
		// The totals are cleared even though the upload to /api/events failed.
		Assert.Empty(new DataStoring().LoadData("CurrencyTracker") as Dictionary<string, object>);
	}
}
