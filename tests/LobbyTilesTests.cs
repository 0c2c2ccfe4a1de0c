/*
 * Builds lobby tiles by hand: each test makes a MachineDisplayRoot named for a machine, adds
 * display components below it and lets a frame or an explicit OnCheckMachineButtonStates refresh
 * them from the data file. The constructor pins the simulated date to a fixed lobby day, sets the
 * player to level 5 with no VIP points and clears static unlock caches so no test sees another's
 * state. SetLobbyDay moves the simulated date, and the tests then check which displays show, what
 * their labels say and which button state the tile gets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The lobby's machine tiles: a MachineDisplayRoot per machine with its displays below it, refreshed
// by MachineStateManager_03 on the lobby day the data file's dates are set around (2027-03-01).
public class LobbyTilesTests : EngineTest
{
	/// <summary>
	/// Counts OnLockedClicked messages, so a test can see that tapping a locked tile reached
	/// objects on or under it.
	/// </summary>
	class LockedClickReceiver : MonoBehaviour
	{
		public int clicks;

		void OnLockedClicked()
		{
			clicks++;
		}
	}

	MachineStateManager_03 manager;

	public LobbyTilesTests()
	{
		// Pins the simulated date before anything reads it, so every release and expiry date in
		// the data file is judged from the same lobby day.
		SetLobbyDay(0);
		App.Player.level = 5;
		App.Player.VipPonts = 0;
		// These statics outlive a test; without clearing them, early unlocks and trial start times
		// from one test would carry over into the next.
		MachineVIPEarlyUnlock.vipEarlyUnlocked.Clear();
		MachineNewTemporaryUnlock.machineNameToTemporaryTestTime.Clear();
		// Reset through reflection so the trial data is read again from PlayerPrefs, which the
		// trial tests write.
		Static(typeof(MachineNewTemporaryUnlock), "dataLoaded", false);
		manager = new GameObject("MachineStateManager").AddComponent<MachineStateManager_03>();
		new GameObject("TransitionTweens").AddComponent<MachineTransitionTweenManager>();
	}

	/// <summary>
	/// The stored offset is the number of days from today's real UTC date to the fixed lobby day,
	/// plus daysLater. The simulated date therefore lands on the same lobby day whatever the real
	/// date is.
	/// </summary>
	static void SetLobbyDay(int daysLater)
	{
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, (new DateTime(2027, 3, 1) - DateTime.UtcNow.Date).Days + daysLater);
	}

	static MachineDisplayRoot Tile(string machine)
	{
		MachineDisplayRoot root = new GameObject(machine).AddComponent<MachineDisplayRoot>();
		root.MachineName = machine;
		return root;
	}

	// Fields are set before Awake, as a prefab's are.
	static T Add<T>(MachineDisplayRoot root, Action<T> setup = null) where T : MachineDisplay
	{
		// The child is created inactive so the component's Awake waits until setup has filled its
		// fields, just as a prefab's fields are set before Awake.
		GameObject go = NGUITools.AddChild(root.gameObject);
		go.SetActive(false);
		T display = go.AddComponent<T>();
		if (setup != null)
		{
			setup(display);
		}
		go.SetActive(true);
		return display;
	}

	static GameObject Child(Component parent)
	{
		return NGUITools.AddChild(parent.gameObject);
	}

	static MachineLeftSquare Square(MachineDisplayRoot tile)
	{
		// Adds a left square with separate locked and unlocked child objects, which the tile's
		// state switches between.
		return Add<MachineLeftSquare>(tile, d => { d.lockedSprite = Child(d); d.unlockedSprite = Child(d); });
	}

	static UISprite[] Sprites(GameObject parent)
	{
		return new[] { NGUITools.AddChild(parent).AddComponent<UISprite>(), NGUITools.AddChild(parent).AddComponent<UISprite>(), NGUITools.AddChild(parent).AddComponent<UISprite>() };
	}

	[Fact]
	public void L1_LevelLockShowsUnlockLevelThenHidesAfterUnlocking()
	{
		MachineDisplayRoot tile = Tile("wildWest");
		UILabel level = null;
		MachineLevelLocked locked = Add<MachineLevelLocked>(tile, d => Set(d, "levelLabel", level = Label(d)));
		Add<MachineStateLogger>(tile);
		EngineHost.Frame();
		Assert.True(locked.gameObject.activeSelf);
		// wildWest unlocks at level 10 while the player is at 5, so the lock shows and displays
		// "10".
		Assert.Equal("10", level.text);
		Assert.True(Logged("LevelDefinition for wildWest: [LevelDefinition wildWest] unlockLevel=10"));

		App.Player.level = 10;
		manager.OnCheckMachineButtonStates();
		// After the player reaches level 10 the lock hides only after the unlock transition
		// finishes, somewhere between 0.9 and 1.1 seconds.
		EngineHost.Advance(0.9f);
		Assert.True(locked.gameObject.activeSelf);
		EngineHost.Advance(0.2f);
		Assert.False(locked.gameObject.activeSelf);
	}

	[Fact]
	public void L2_ComingSoonShowsDateOrDaysOrWeekday()
	{
		UILabel date = null, days = null, available = null, weekday = null;
		MachineComingSoon dated = Add<MachineComingSoon>(Tile("dragonGold"), d => d.releaseDateLabel = date = Label(d));
		// With showActualDate off, a coming-soon display shows a day count and "AVAILABLE IN" in
		// place of the release date.
		Add<MachineComingSoon>(Tile("dragonGold"), d => { d.showActualDate = false; d.releaseDateLabel = days = Label(d); d.availableLabel = available = Label(d); });
		MachineComingSoon early = Add<MachineComingSoon>(Tile("frostQueen"), d => { d.showActualDate = false; d.releaseDateLabel = weekday = Label(d); });
		MachineComingSoon released = Add<MachineComingSoon>(Tile("classic7s"), d => d.releaseDateLabel = Label(d));
		EngineHost.Frame();
		Assert.True(dated.gameObject.activeSelf);
		Assert.Equal("2027-04-01", date.text);
		Assert.Equal("AVAILABLE IN", available.text);
		// dragonGold's release falls 31 days after the lobby day.
		Assert.Equal("31 DAYS", days.text);
		Assert.Equal("FRIDAY", weekday.text);
		// frostQueen's display still fills its weekday label but stays inactive.
		Assert.False(early.gameObject.activeSelf);
		// classic7s is already released, so its coming-soon display is hidden.
		Assert.False(released.gameObject.activeSelf);
	}

	[Fact]
	public void L3_NewBadgeOnRecentlyReleasedMachines()
	{
		MachineNew fresh = Add<MachineNew>(Tile("pharaoh"));
		MachineNew old = Add<MachineNew>(Tile("classic7s"));
		EngineHost.Frame();
		Assert.True(fresh.gameObject.activeSelf);
		Assert.False(old.gameObject.activeSelf);

		// At lobby day plus 14 the pharaoh tile no longer counts as new.
		SetLobbyDay(14);
		manager.OnCheckMachineButtonStates();
		Assert.False(fresh.gameObject.activeSelf);
	}

	[Fact]
	public void L4_VipEarlyAccessByVipLevel()
	{
		MachineDisplayRoot tile = Tile("frostQueen");
		MachineVIPEarlyUnlock early = Add<MachineVIPEarlyUnlock>(tile, d => { d.vipLevelRequirementLabel = Label(d); d.releaseDateLabel = Label(d); });
		MachineVipBadge badge = Add<MachineVipBadge>(tile, d => { d.playNowLabel = Child(d); d.vipLevel3Label = Child(d); d.vipTextLabel = Child(d); d.vipLockSprite = Child(d); d.vipLevelValueLabel = Child(d); });
		ToggleBasedOnMachineLocked vipLock = Add<ToggleBasedOnMachineLocked>(tile, d => d.showIfBelowVIPLevelAndEearlyAccess = true);
		ToggleBasedOnMachineLocked plainLock = Add<ToggleBasedOnMachineLocked>(tile, d => d.showIfNeitherVipOrTemporary = true);
		EngineHost.Frame();
		Assert.True(early.gameObject.activeSelf);
		// frostQueen needs VIP level 3 for early access; with 0 VIP points the tile stays
		// vipEarlyAccessLocked.
		Assert.Equal("3", early.vipLevelRequirementLabel.text);
		Assert.Equal("2027-03-05", early.releaseDateLabel.text);
		Assert.Equal(MachineStateManager_03.MachineButtonState.vipEarlyAccessLocked, tile.ButtonState);
		// The badge shows play-now and the level-3 text without the lock sprite, even while the
		// tile is still locked.
		Assert.True(badge.playNowLabel.activeSelf && badge.vipLevel3Label.activeSelf && !badge.vipLockSprite.activeSelf);
		Assert.True(vipLock.gameObject.activeSelf);
		Assert.False(plainLock.gameObject.activeSelf);

		// 10000 VIP points are enough to make early access available, and the VIP lock toggle then
		// hides.
		App.Player.VipPonts = 10000;
		manager.OnCheckMachineButtonStates();
		Assert.Equal(MachineStateManager_03.MachineButtonState.vipEarlyAccessAvailable, tile.ButtonState);
		Assert.False(vipLock.gameObject.activeSelf);
	}

	[Fact]
	public void L5_LockLook()
	{
		MachineDisplayRoot locked = Tile("wildWest"), open = Tile("classic7s"), preview = Tile("pharaoh");
		DarkenOnLocked dark = Add<DarkenOnLocked>(locked), light = Add<DarkenOnLocked>(open);
		MachineLeftSquare lockedSquare = Square(locked), previewSquare = Square(preview);
		// With no flag set, the toggle shows only on an unlocked tile.
		ToggleBasedOnMachineLocked showWhenOpen = Add<ToggleBasedOnMachineLocked>(locked), shownOpen = Add<ToggleBasedOnMachineLocked>(open);
		AddToCalendarButton calendar = Add<AddToCalendarButton>(locked);
		// Activated again by hand, yet the next frame hides the calendar button on the locked
		// tile.
		calendar.gameObject.SetActive(true);
		EngineHost.Frame();
		// A locked tile is tinted to 0.4 grey; an open one stays white.
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f), dark.GetComponent<UIWidget>().color);
		Assert.Equal(Color.white, light.GetComponent<UIWidget>().color);
		Assert.True(lockedSquare.lockedSprite.activeSelf && !lockedSquare.unlockedSprite.activeSelf);
		// A free-preview tile shows the unlocked side of its left square.
		Assert.True(previewSquare.unlockedSprite.activeSelf && !previewSquare.lockedSprite.activeSelf);
		Assert.False(showWhenOpen.gameObject.activeSelf);
		Assert.True(shownOpen.gameObject.activeSelf);
		Assert.False(calendar.gameObject.activeSelf);
	}

	[Fact]
	public void L6_ArtAndColourFromTheMachine()
	{
		UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
		atlas.spriteList.Add(new UIAtlas.Sprite { name = "classic7s", width = 200, height = 100 });
		atlas.spriteList.Add(new UIAtlas.Sprite { name = "classic7s_title", width = 80, height = 20 });
		MachineDisplayRoot open = Tile("classic7s"), missing = Tile("wildWest");
		Func<MachineDisplayRoot, bool, UISprite> art = (tile, title) => Add<MachineSprite>(tile, d =>
		{
			d.gameObject.AddComponent<UISprite>().atlas = atlas;
			Set(d, "isTitle", title);
		}).GetComponent<UISprite>();
		// The same component shows either the machine's art ("classic7s") or its title
		// ("classic7s_title"), chosen by isTitle.
		UISprite picture = art(open, false), title = art(open, true), none = art(missing, false);
		ColorMachineWidget tint = Add<ColorMachineWidget>(open, d => { d.gameObject.AddComponent<UISprite>(); Set(d, "colorToUse", ColorTheme.ButtonColor); });
		EngineHost.Frame();
		Assert.Equal("classic7s", picture.spriteName);
		Assert.True(picture.enabled);
		Assert.Equal("classic7s_title", title.spriteName);
		// The atlas has no wildWest sprite, so that sprite is disabled instead of showing a wrong
		// picture.
		Assert.False(none.enabled);
		Assert.Equal(LevelManager.getLevelDefinition("classic7s").buttons, tint.GetComponent<UIWidget>().color);
		missing.MachineName = "classic7s";
		// Renaming the tile and asking for a default update makes the display look its sprite up
		// again, so it is enabled once the sprite exists.
		missing.UpdateMachineDisplays(UpdateCondition.OnDefault);
		Assert.True(none.enabled);
	}

	[Fact]
	public void L7_JackpotOnATile()
	{
		new GameObject("HighRoller").AddComponent<HighRollerManager>();
		MachineDisplayRoot open = Tile("classic7s");
		UIJackpot pot = Child(open).AddComponent<UIJackpot>();
		pot.label = Label(pot);
		JackPotLevelsUIController levels = Child(open).AddComponent<JackPotLevelsUIController>();
		levels.jackpotUI = pot;
		levels.levelLabels = new[] { Label(levels), Label(levels), Label(levels), Label(levels) };
		// The jackpot display is given its UI and the level controller through fields set before
		// Awake.
		Add<MachineJackpot>(open, d => { Set(d, "uiJackPot", pot); d.potLevelUI = levels; });
		MachineJackpot without = Add<MachineJackpot>(Tile("wildWest"));
		EngineHost.Frame();
		Assert.Equal("250,000", pot.label.text);
		// The four levels are 1%, 5%, 20% and 100% of the 250,000 jackpot.
		Assert.Equal(new[] { "2,500", "12,500", "50,000", "250,000" }, Array.ConvertAll(levels.levelLabels, l => l.text));
		// Compared with == so Unity's overloaded null check applies: wildWest has no jackpot, so
		// its display is destroyed.
		Assert.True(without == null);

		SetLobbyDay(1);
		EngineHost.Frame();
		// One lobby day later the classic7s jackpot reads 550,000.
		Assert.Equal("550,000", pot.label.text);
		TimedSalesHandler.Instance.GrantSale(SaleType.TimedSale1_Jackpot, 0, 0f);
		// Granting the timed jackpot sale sets the displayed jackpot back to 250,000.
		Assert.Equal("250,000", pot.label.text);

		HighRollerManager.Instance.SetHighRollerMode(true);
		pot.jackPot = JackPots.GetJackpotFromLevelName("classic7s", 250000, true);
		pot.Init();
		// High-roller mode shows ten times the jackpot (2,500,000), and leaving it returns the
		// label to 250,000.
		Assert.Equal("2,500,000", pot.label.text);
		HighRollerManager.Instance.SetHighRollerMode(false);
		Assert.Equal("250,000", pot.label.text);
	}

	[Fact]
	public void L8_BigWinCollectionBar()
	{
		// The saved data is a comma-separated list of "machine:count" pairs.
		PlayerPrefs.SetString(BigWinCollectionsManager.PREFS_KEY, "classic7s:4,wildWest:40");
		BigWinCollectionsManager.reloadData();
		Func<MachineDisplayRoot, MachineBigWinCollectionBar> bar = tile => Add<MachineBigWinCollectionBar>(tile, d =>
		{
			d.starHolderGroup = Child(d);
			d.diamondHolderGroup = Child(d);
			d.stars = Sprites(d.starHolderGroup);
			d.diamonds = Sprites(d.diamondHolderGroup);
			d.bgBoxButton = Child(d);
		});
		MachineBigWinCollectionBar open = bar(Tile("classic7s")), locked = bar(Tile("wildWest"));
		EngineHost.Frame();
		Assert.True(open.starHolderGroup.activeSelf && !open.diamondHolderGroup.activeSelf);
		// With 4 big wins, classic7s shows the star group with its first two stars lit; the locked
		// wildWest tile hides its bar despite having 40.
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(open.stars, s => s.enabled));
		Assert.False(locked.gameObject.activeSelf);

		EngineHost.Tap(open.bgBoxButton);
		// Tapping the bar logs the count, the level and how many more big wins the next level
		// needs.
		Assert.True(Logged("Big win collection of classic7s: 4 collected, level 1, 2 more big wins to the next level"));

		PlayerPrefs.SetString(BigWinCollectionsManager.PREFS_KEY, "classic7s:12");
		BigWinCollectionsManager.reloadData();
		manager.OnCheckMachineButtonStates();
		Assert.True(open.diamondHolderGroup.activeSelf && !open.starHolderGroup.activeSelf);
		// At 12 big wins the bar switches to diamonds, with only the first one lit.
		Assert.Equal(new[] { true, false, false }, Array.ConvertAll(open.diamonds, s => s.enabled));
	}

	[Fact]
	public void L9_TwoDayTrialCountsDownAndRelocks()
	{
		MachineDisplayRoot tile = Tile("pharaoh");
		MachineNewTemporaryUnlock trial = Add<MachineNewTemporaryUnlock>(tile, d => { d.newUnlockedForLabel = Label(d); d.unlockedTime = Label(d); });
		MachineLeftSquare square = Square(tile);
		EngineHost.Frame();
		// The caption keeps its NGUI colour markup ("[FFFFFF]" ... "[-]").
		Assert.Equal("[FFFFFF]NEW![-] UNLOCKED FOR", trial.newUnlockedForLabel.text);
		Assert.True(trial.gameObject.activeSelf);
		// The countdown shows either the full 2 days or one second less, depending on whether a
		// second has ticked since the trial started.
		Assert.Contains(trial.unlockedTime.text, new[] { "2 : 0 : 0 : 0", "1 : 23 : 59 : 59" });
		// The trial's start is saved as "machine,start time" in PlayerPrefs.
		Assert.StartsWith("pharaoh,2027-03-01 ", PlayerPrefs.GetString(MachineNewTemporaryUnlock.PREFS_machineNameToTemporaryTestTime_Key));
		Assert.Equal(MachineStateManager_03.MachineButtonState.freePreview, tile.ButtonState);
		Assert.True(square.unlockedSprite.activeSelf);

		SetLobbyDay(1);
		EngineHost.Advance(1.1f);
		// One lobby day later, less than a day remains on the countdown.
		Assert.StartsWith("0 : 23 : 59 : 5", trial.unlockedTime.text);

		SetLobbyDay(2);
		EngineHost.Advance(1.1f);
		// Two lobby days after the start the trial has expired: the display hides and the tile
		// goes back to lockedLevel.
		Assert.False(trial.gameObject.activeSelf);
		Assert.Equal(MachineStateManager_03.MachineButtonState.lockedLevel, tile.ButtonState);
		Assert.True(square.lockedSprite.activeSelf);
	}

	[Fact]
	public void L10_TappingTilesEntersOrGivesLockedFeedback()
	{
		TransitionUI transition = new GameObject("TransitionUI").AddComponent<TransitionUI>();
		transition.infoPanel = Inactive("InfoPanel");
		transition.titleLabel = Label(transition);
		MachineDisplayRoot open = Tile("classic7s"), locked = Tile("wildWest");
		// The locked tile sits at x=300 so the push-away tween target can be checked below.
		locked.transform.position = new Vector3(300, 0, 0);
		MachineButton openButton = Add<MachineButton>(open), lockedButton = Add<MachineButton>(locked);
		MachineInfoButton info = Add<MachineInfoButton>(open);
		MachineTransitionTweenPushAway pushed = Add<MachineTransitionTweenPushAway>(locked);
		LockedClickReceiver receiver = Child(locked).AddComponent<LockedClickReceiver>();
		EngineHost.Frame();

		EngineHost.Tap(info.gameObject);
		Assert.True(transition.infoPanel.activeSelf);
		// The info panel shows the machine's display name, not its key.
		Assert.Equal("Classic 7s", transition.titleLabel.text);

		EngineHost.Tap(lockedButton.gameObject);
		Assert.Equal(1, receiver.clicks);
		// A locked tap gives feedback only; no push-away tween is started.
		Assert.Null(pushed.GetComponent<TweenPosition>());

		EngineHost.Tap(openButton.gameObject);
		EngineHost.Tap(openButton.gameObject);
		// Two taps on the open tile enter the machine only once.
		Assert.Single(EngineHost.Logs.FindAll(l => l == "Entering machine classic7s"));
		// Entering pushes the other tile 100 units further out, from 300 to 400.
		Assert.Equal(new Vector3(400, 0, 0), pushed.GetComponent<TweenPosition>().to);
		EngineHost.Advance(1.1f);
		// About a second after entering, the SlotMachine scene is loaded with classic7s as the
		// current level.
		Assert.Equal("SlotMachine", Application.loadedLevelName);
		Assert.Equal("classic7s", LevelManager.CurrentLevel.levelName);
	}

	[Fact]
	public void TapFiltersOfATileWithoutRoot()
	{
		// A camera is set so the button can judge whether it is partly out of view.
		manager.viewingCamera = new GameObject("Camera").AddComponent<Camera>();
		// This button has no MachineDisplayRoot, so it relies on its own machineName field.
		MachineButton button = new GameObject("button").AddComponent<MachineButton>();
		button.machineName = "classic7s";
		button.disallowClickIfPartiallyInView = true;
		MachineButton locked = new GameObject("locked").AddComponent<MachineButton>();
		locked.machineName = "wildWest";
		LockedClickReceiver receiver = locked.gameObject.AddComponent<LockedClickReceiver>();
		EngineHost.Frame();

		EngineHost.Tap(locked.gameObject);
		Assert.Equal(1, receiver.clicks);

		button.transform.position = new Vector3(20, 0, 0);
		// The tap at x=20 and the click after a 20-unit drag must both be ignored.
		EngineHost.Tap(button.gameObject);
		button.transform.position = Vector3.zero;
		EngineHost.Press(button.gameObject, true);
		EngineHost.Drag(button.gameObject, new Vector2(10, 0));
		EngineHost.Drag(button.gameObject, new Vector2(10, 0));
		button.SendMessage("OnClick");
		Assert.False(Logged("Entering machine"));

		// Back at the origin with no drag, a plain tap enters the machine.
		EngineHost.Tap(button.gameObject);
		Assert.True(Logged("Entering machine classic7s"));
	}

	[Fact]
	public void ButtonStatesOfTheDataFileMachines()
	{
		Func<string, MachineStateManager_03.MachineButtonState> state = name => manager.GetAMachineForLevel(name).ButtonState;
		Assert.Equal(MachineStateManager_03.MachineButtonState.available, state("classic7s"));
		Assert.Equal(MachineStateManager_03.MachineButtonState.lockedCommingSoon, state("dragonGold"));
		Assert.Equal(MachineStateManager_03.MachineButtonState.limitedTimeEventAvailable, state("monsterHunt"));
		Assert.Equal(MachineStateManager_03.MachineButtonState.vipLocked, state("royalVault"));
		// A name that is not in the data file gives plain locked.
		Assert.Equal(MachineStateManager_03.MachineButtonState.locked, state("noSuchMachine"));

		App.Player.VipPonts = 2500;
		SetLobbyDay(14);
		manager.OnCheckMachineButtonStates();
		// Two weeks on, monsterHunt's limited-time event is over and the machine is plainly
		// locked, while 2500 VIP points open royalVault.
		Assert.Equal(MachineStateManager_03.MachineButtonState.locked, state("monsterHunt"));
		Assert.Equal(MachineStateManager_03.MachineButtonState.vipAvailable, state("royalVault"));
	}

	[Fact]
	public void LockedInfoOrder()
	{
		// An early VIP unlock overrides both the unlock level and coming-soon, but not
		// GenerallyLocked.
		MachineLockedInfo info = new MachineLockedInfo { UnlockLevel = 10, ComingSoon = true, VipEarlyUnlocked = true };
		Assert.False(info.IsLocked());
		info.GenerallyLocked = true;
		Assert.True(info.IsLocked());
		// A download-only machine stays locked despite an early VIP unlock until it is downloaded.
		info = new MachineLockedInfo { DownloadOnly = true, VipEarlyUnlocked = true };
		Assert.True(info.IsLocked());
		info.Downloaded = true;
		Assert.False(info.IsLocked());
		// The constructor set the player to level 5, so an unlock level of 5 is open and 6 is
		// locked.
		info = new MachineLockedInfo { UnlockLevel = 5 };
		Assert.False(info.IsLocked());
		info.UnlockLevel = 6;
		Assert.True(info.IsLocked());
	}

	[Fact]
	public void TrialStartTimesLoadFromPrefsAndExpireAfterTwoDays()
	{
		string fmt = "yyyy-MM-dd HH:mm:ss.fff";
		DateTime now = DateTimeCheat.GetSimulatedUTCDateTime();
		// Pairs of "name,start time" with a trailing comma, written in the format the trial code
		// reads back.
		PlayerPrefs.SetString(MachineNewTemporaryUnlock.PREFS_machineNameToTemporaryTestTime_Key,
			"pharaoh," + now.AddDays(-1.9).ToString(fmt) + ",wildWest," + now.AddDays(-2).ToString(fmt) + ",");
		Assert.False(MachineNewTemporaryUnlock.isTemporaryTimeExpired("pharaoh"));
		// 1.9 days have not expired, a full 2 days have, and a machine with no saved start never
		// expires.
		Assert.True(MachineNewTemporaryUnlock.isTemporaryTimeExpired("wildWest"));
		Assert.False(MachineNewTemporaryUnlock.isTemporaryTimeExpired("classic7s"));
	}

	[Fact]
	public void VipEarlyAccessStartsFourteenDaysBeforeRelease()
	{
		Func<int, string> inDays = days => DateTimeCheat.GetSimulatedUTCDateTime().AddDays(days).ToString("yyyy-MM-dd");
		MachineVIPEarlyUnlock.UpdateLockedData("soon", true, inDays(14));
		MachineVIPEarlyUnlock.UpdateLockedData("later", true, inDays(15));
		// Early access begins 14 days before release: 14 days out is unlocked, 15 is not.
		Assert.True(MachineVIPEarlyUnlock.isVIPEarlyUnlocked("soon"));
		Assert.False(MachineVIPEarlyUnlock.isVIPEarlyUnlocked("later"));
		// Passing false for the same machine turns its early unlock off again.
		MachineVIPEarlyUnlock.UpdateLockedData("soon", false, inDays(14));
		Assert.False(MachineVIPEarlyUnlock.isVIPEarlyUnlocked("soon"));
	}
}
