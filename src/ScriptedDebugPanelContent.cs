/*
 * Builds and runs an in-game debug panel for the slot game. generate() lays out collapsible
 * sections of buttons, checkboxes, labels and floating HUDs, and wires each button's click and
 * each checkbox's state change to a handler in this class. Most handlers call straight into game
 * singletons and static managers to change credits, level, VIP points, the simulated date, sales,
 * ads or reel outcomes. They then post notifications or recheck machine button states so other
 * screens catch up. Update refreshes whichever HUDs are active on a throttled frame count, reading
 * the same singletons. Several buttons share one handler and are told apart by comparing the
 * sender with a stored field, so generate() must have filled those fields before any click
 * arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Content half of the debug panel. It derives from ScriptedUI, whose Generate* helpers create
/// every section, table, button and label used below. Fields that hold controls are empty until
/// generate() runs. Any handler that compares a sender with one of those fields depends on
/// generate() having run first.
/// </summary>
public class ScriptedDebugPanelContent : ScriptedUI
{
	/// <summary>
	/// Labels rewritten by UpdatePlayerStats. generate() creates playerCredits and playerLevel in
	/// the Player section and playerVipLevel in the Store section, so they are null until it runs.
	/// </summary>
	private ScriptedLabel playerCredits;
	private ScriptedLabel playerLevel;
	private ScriptedLabel playerVipLevel;
	private ScriptedLabel lastLoad;
	private ScriptedLabel rngBoostedSpins;
	private ScriptedLabel earlySessionSpins;
	private ScriptedLabel bonusWheelBoosted;
	private ScriptedLabel engagementSpins;
	private ScriptedLabel incentiveDay;
	private ScriptedLabel forceBigWin;
	private ScriptedLabel forceWheelJackpot;
	private ScriptedLabel forceTenXFreeSpin;
	private ScriptedLabel giveSixtyFTUXSpins;
	private ScriptedLabel currentDate;
	private ScriptedLabel timeScaleValue;
	private ScriptedLabel githubLog;
	/// <summary>
	/// Date-shift buttons kept as fields so AddDays can identify the pressed one by comparing
	/// GameObjects. The two Quiet buttons pass false as DateTimeCheat.AddDays' second argument; all
	/// the others pass true.
	/// </summary>
	private NiceButton minus21days;
	private NiceButton plus21days;
	private NiceButton minus14days;
	private NiceButton plus14days;
	private NiceButton minus1days;
	private NiceButton plus1days;
	private NiceButton minus1daysQuiet;
	private NiceButton plus1daysQuiet;
	/// <summary>
	/// Preset buttons kept so TimeScaleSliderChange can map the sender back to its scale value.
	/// </summary>
	private NiceButton timePlusQuarter;
	private NiceButton timePlusHalf;
	private NiceButton timePluseThreeQuarter;
	private NiceButton timeOne;
	private NiceButton timePlusOneAndHalf;
	private NiceButton timePlusTwo;
	/// <summary>
	/// videoAdsHack is kept because ForceVideoAdsToShow rewrites its label. The two network-only
	/// buttons are kept so each one's handler can reset the other's color and text.
	/// </summary>
	private NiceButton videoAdsHack;
	private NiceButton chartBoostHack;
	private NiceButton appLovinHack;
	/// <summary>
	/// Floating HUDs parented under OtherDebugsParent by generate(). Update fills the ones that are
	/// active, and most of their show handlers only activate them. blazingFactoryHUD stays null
	/// unless the current machine is BlazingFactory, and Update tests it before use.
	/// </summary>
	private ScriptedFloatingHud playerInfoDynamicHUD;
	private ScriptedFloatingHud trackersInfoDynamicHUD;
	private ScriptedFloatingHud vipFridayDynamicHUD;
	private ScriptedFloatingHud addedCreditsTrackingHUD;
	private ScriptedFloatingHud clubPointsTrackingHUD;
	private ScriptedFloatingHud blazingFactoryHUD;
	private ScriptedFloatingHud lastSpinHUD;
	private ScriptedTextField dLogTextField;

	/// <summary>
	/// One button per reel, added in reel order. SetFixedResults reads entry i as the forced symbol
	/// for reel i. The list is only filled when the game scene builds the Reel Cheats section.
	/// </summary>
	private List<NiceButton> reelButtons = new List<NiceButton>();
	/// <summary>
	/// Initial text of the D.Log text field. doControlsForDLogSection replaces an empty value with
	/// placeholder text before building the field.
	/// </summary>
	private string dLogTextFieldValue = string.Empty;

	/// <summary>
	/// Scene references assigned in the inspector. The panel openers and toggles below only change
	/// whether these GameObjects are active.
	/// </summary>
	public Camera levelCamera;
	public Transform levelSelector;
	public Transform languageSelector;
	public UILabel SeasonalSaleStatusLabel;
	public Transform OtherDebugsParent;
	public UIPanel debugFPSPanel;
	public UIPanel debugMemoryPanel;
	public DebugInfoPanel debugInfoPanel;
	public DebugSlotsEngine debugSlotsEngine;
	public DebugLastHit debugLastHit;
	public DebugQueuedWindows debugQueuedWindowsPanel;
	public DebugCameraEvents debugCameraEventsPanel;
	public DebugRateRecommendPanel debugRateRecommendPanel;
	public DebugTutorialQueueEvents debugQueuedTutorialsPanel;
	public GameObject pauseButton;

	/// <summary>
	/// Kept so updateSection can recognise this section and rebuild its controls after the list
	/// changes.
	/// </summary>
	private ScriptedCollapsibleSection dLogSection;
	/// <summary>
	/// Channels are written on a 0-255 scale and converted by To(). A difference such as To(255) -
	/// To(9) equals To(246), about 0.965, so every channel stays inside Unity's 0..1 range.
	/// </summary>
	private Color section_lightBlue = new Color(To(37), To(210), To(210));
	private Color section_lightGreen = new Color(To(74), To(218), To(46));
	private Color section_lightYellow = new Color(To(243), To(255) - To(9), To(69));
	private Color section_orange = new Color(To(255), To(255) - To(81), To(0));
	private Color section_lightPurple = new Color(To(125), To(0), To(255));
	private Color section_pink = new Color(To(255) - To(46), To(0), To(255));
	private Color section_red = new Color(To(255) - To(41), To(0), To(0));
	private Color section_white = Color.white;
	private Color section_blue = new Color(To(47), To(129), To(255));
	private Color section_green = new Color(To(25), To(255) - To(131), To(0));
	private Color button_lightYellow = new Color(To(243), To(255) - To(9), To(69));
	private Color button_orange = new Color(To(255), To(255) - To(81), To(0));
	private Color button_lightPurple = new Color(To(125), To(0), To(255));
	private Color button_pink = new Color(To(255) - To(4), To(255) - To(71), To(255));
	private Color button_blue = new Color(To(47), To(129), To(255));
	private Color button_periwinkleblue = new Color(To(255) - To(51), To(255) - To(51), To(255));


	/// <summary>
	/// Countdown window and label that ExitApp shows before calling Application.Quit.
	/// </summary>
	[SerializeField] private GameObject exitingAppWindow;
	[SerializeField] private UILabel exitingAppLabel;

	/// <summary>
	/// Frame counter that Update tests against targTickCount to skip most frames.
	/// </summary>
	private int tick;
	/// <summary>
	/// Selected cell in the Blazing HUD grid. X is a reel index and Y is a row in
	/// blazingSymbols.Values order. Update moves both with the arrow keys and wraps them into
	/// range.
	/// </summary>
	private int blazSelectX;
	private int blazSelectY;

	/// <summary>
	/// Converts a 0-255 channel value to Unity's 0-1 range by float division. For example, To(255)
	/// is 1, To(51) is 0.2 and To(0) is 0.
	/// </summary>
	public static float To(float channel)
	{
		return channel / 255;
	}

	/// <summary>
	/// Holds every texture made by BloatTheMemory. The list keeps references to them, so none of
	/// them is freed while this component lives.
	/// </summary>
	private List<Texture2D> wastedMemory = new List<Texture2D>();



	// sample bits:
	List<string> eventSamples = new List<string>() { "Game Initiated", "Club Rollover", "Wall Post", "Fast Fortune Opportunity", "Fast Fortune Start", "Fast Fortune End", "Double Up Result", "Average Club Rank", "Average MVP Rank", "First open store", "First package", "Transaction", "Max Bet", "Max Bet Hit", "Spin Spend", "Spin Win", "Free Spin Win", "Free Spins" };
	/// <summary>
	/// Throttle divisor for Update. It starts at 30 and is lowered to 10 the first time the Blazing
	/// HUD is found active. Nothing sets it back.
	/// </summary>
	int targTickCount = 30;
	/// <summary>
	/// Marks that Blazing reel counts changed since the last statistics pass. It starts true, so
	/// the first active pass of the Blazing HUD computes cycle, hit and RTP figures.
	/// </summary>
	bool regen = true;

	private int originalKeyDropRate = -1;

	private void Awake()
	{
		// The notification name matches the public method below. The credit, VIP and reset
		// handlers in this class post that same name after changing data, and OnDestroy removes
		// this registration.
		NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
		UpdatePlayerStats();
		GetRememberedSettings();
	}

	/// <summary>
	/// Applies the static visibility flags kept on ScriptedDebugPanel. OnToggleFPS and
	/// OnToggleMemoryUse write those flags, so a rebuilt panel keeps the last FPS and memory panel
	/// choices.
	/// </summary>
	private void GetRememberedSettings()
	{
		// FPS Panel?
		NGUITools.SetActive(debugFPSPanel.gameObject, ScriptedDebugPanel.showFPSPanel);
		// Memory Panel?
		NGUITools.SetActive(debugMemoryPanel.gameObject, ScriptedDebugPanel.showMemoryPanel);

	}


	private void OnDestroy()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(this, "UpdatePlayerStats");
	}

	/// <summary>
	/// Writes credits, level and VIP level into labels that generate() creates. GetVIPLevel gets
	/// the same (-1, 2) arguments that AddVipLevel and DeductVipLevel use, so the label matches
	/// what those buttons check.
	/// </summary>
	public void UpdatePlayerStats()
	{
		playerCredits.Label.text = App.Player.credits.ToString();
		playerLevel.Label.text = App.Player.level.ToString();
		playerVipLevel.Label.text = DefaultHandler<VipHandler>.Instance.GetVIPLevel(-1, 2).ToString();
	}

	/// <summary>
	/// Builds the whole panel in one pass, section after section, in on-screen order. The Main Menu
	/// section appears only in the LOBBY scene, Reel Cheats only in the game scene, and the Blazing
	/// HUD and section only for a BlazingFactory machine. Each control is wired as it is created,
	/// so every field a handler compares against exists before any click can arrive.
	/// </summary>
	public void generate()
	{
		#region Plugin Tracker
		// The first table's two buttons and the second table's two buttons all print plugin status
		// text into the shared Tracker HUD.
		ScriptedCollapsibleSection trackerSection = GenerateCollapsibleSection(section_lightBlue, "Plugin Tracker");

		// Get analytic information from github
		ScriptedTable gitHub = trackerSection.GenerateTable(2, UITable.Direction.Down, 20, 20, false, true);
		ScriptedButton gitHubButton = gitHub.GenerateButton("Github Log", button_pink);
		UIEventListener.Get(gitHubButton.gameObject).onClick += OnClickGithubInfoPanel;

		// Trackers button
		ScriptedButton analyticsInfoButton = gitHub.GenerateButton("Trackers", button_pink);
		UIEventListener.Get(analyticsInfoButton.gameObject).onClick += OnClickTrackersInfoPanel;

		ScriptedTable plugins = trackerSection.GenerateTable(2, UITable.Direction.Down, 20, 20, false, true);
		// Ads - progress toward non-buyer user
		ScriptedButton adNetworksInfoButton = plugins.GenerateButton("Ads & Videos", button_pink);
		UIEventListener.Get(adNetworksInfoButton.gameObject).onClick += OnClickAdNetworksInfoPanel;

		// Purcases - bought IAP list
		ScriptedButton purchaseBridgeInfoButton = plugins.GenerateButton("Purchases", button_pink);
		UIEventListener.Get(purchaseBridgeInfoButton.gameObject).onClick += OnClickPurchaseBridgeInfoPanel;

		// Single-column table for the non-buyer score buttons. Each press shifts the score by 10
		// and then redraws the ad networks report.
		ScriptedTable btns = trackerSection.GenerateTable(1, UITable.Direction.Down, 20, 20, false, true);

		// Ads - progress toward non-buyer user: "-10" btn test
		ScriptedButton adNetworksScoreMinus = btns.GenerateButton("Non-Buyer Score -10", Color.red);
		UIEventListener.Get(adNetworksScoreMinus.gameObject).onClick += OnClickNonBuyerScoreMinusTen;

		// Ads - progress toward non-buyer user: "+10" btn test
		ScriptedButton adNetworksScorePlus = btns.GenerateButton("Non-Buyer Score +10", Color.blue);
		UIEventListener.Get(adNetworksScorePlus.gameObject).onClick += OnClickNonBuyerScorePlusTen;
		#endregion

		#region HUD
		// Created empty. The log, tracker, ad and purchase buttons each clear it and add a single
		// entry, so it only ever shows the latest report.
		trackersInfoDynamicHUD = GenerateScriptedFloatingHud("Tracker HUD", OtherDebugsParent);
		// Update refreshes these rows by the same key strings. A key renamed here must be renamed
		// in Update as well, including the leading space in " extra FTUX spins".
		playerInfoDynamicHUD = GenerateScriptedFloatingHud("Random HUD", OtherDebugsParent);
		playerInfoDynamicHUD.AddInfo("PLAYER INFO");
		playerInfoDynamicHUD.AddInfo("last load", "\n");
		playerInfoDynamicHUD.AddInfo("in FTUX");
		playerInfoDynamicHUD.AddInfo("in FTUX dropoff");
		playerInfoDynamicHUD.AddInfo("RNG boosted spins");
		playerInfoDynamicHUD.AddInfo("mini boosted spins");
		playerInfoDynamicHUD.AddInfo("early session spins");
		playerInfoDynamicHUD.AddInfo("next bonus wheel boosted", "\n");
		playerInfoDynamicHUD.AddInfo("engagement spins");
		playerInfoDynamicHUD.AddInfo("engagement incentive day");
		playerInfoDynamicHUD.AddInfo(" extra FTUX spins", "\n");
		playerInfoDynamicHUD.AddInfo("lucky day");
		playerInfoDynamicHUD.AddInfo("lucky day chances");
		playerInfoDynamicHUD.AddInfo("lucky day purchase made", "\n");
		playerInfoDynamicHUD.AddInfo("device id");
		playerInfoDynamicHUD.AddInfo("last/curr app ver");
		playerInfoDynamicHUD.AddInfo("long session enable");
		playerInfoDynamicHUD.AddInfo("long session timer");
		playerInfoDynamicHUD.AddInfo("login streak (days)");
		playerInfoDynamicHUD.AddInfo("curr login day");
		// oh god someone is a bonafide hacker!
		playerInfoDynamicHUD.AddInfo("HACKER?");
		playerInfoDynamicHUD.AddInfo("Why am I a HACKER?");

		// Created without entries; ShowVipDebug only activates it.
		vipFridayDynamicHUD = GenerateScriptedFloatingHud("VIP HUD", OtherDebugsParent);


		// Holds a single entry keyed "nfo". While the HUD is active, Update replaces its text with
		// the whole traced credit-gain list on each refresh.
		addedCreditsTrackingHUD = GenerateScriptedFloatingHud("CREDIT GAINS", OtherDebugsParent);
		addedCreditsTrackingHUD.AddInfo("nfo", "info", false);

		// Same single "nfo" layout. Update fills it only while a ClubManager instance exists.
		clubPointsTrackingHUD = GenerateScriptedFloatingHud("CLUB POINTS GAINS", OtherDebugsParent);
		clubPointsTrackingHUD.AddInfo("nfo", "info", false);



		// i need to close like 10 things so i can see the cycles through the reels.
		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.BlazingFactory)
		{
			blazingFactoryHUD = GenerateScriptedFloatingHud("Blazing HUD", OtherDebugsParent);
			BlazingFactorySlotMachine blazMach = (BlazingFactorySlotMachine)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
			// One row per blazing symbol, in blazingSymbols.Values order. Update walks the same
			// collection in the same order, so a row number there matches the row built here and
			// blazSelectY picks the right symbol.
			foreach(BlazingSymbol blazSym in blazMach.blazingSymbols.Values)
			{
				blazingFactoryHUD.AddInfo(blazSym.symbol);
			}
			// Summary rows that Update rewrites only when the reels are regenerated.
			blazingFactoryHUD.AddInfo("cycle");
			blazingFactoryHUD.AddInfo("hits");
			blazingFactoryHUD.AddInfo("hitrate");
			blazingFactoryHUD.AddInfo("total pay");
			blazingFactoryHUD.AddInfo("RTP");
		}

		// Show last spin breakdown
		lastSpinHUD = GenerateScriptedFloatingHud("Last Spin Breakdown", OtherDebugsParent);
		// The padded keys line up the values in the HUD. Update passes the identical padded
		// strings, so the spaces are part of each key.
		lastSpinHUD.AddInfo("Start Balance");
		lastSpinHUD.AddInfo("Spin Cost       ");
		lastSpinHUD.AddInfo("Bet Level       ");
		lastSpinHUD.AddInfo("Total Payout ");
		lastSpinHUD.AddInfo("End Balance  ");
		// The breakdown row is added with "\n" and true. Update fills it from the machine's
		// debugBreakdown text.
		lastSpinHUD.AddInfo("---- Breakdown ----", "\n", true);
		#endregion



		#region General
		ScriptedCollapsibleSection generalSection = GenerateCollapsibleSection(section_lightGreen, "General");
		// Two-column table: Machines and Languages sit side by side and each hides the tweak panel
		// when pressed.
		ScriptedTable tabGeneral = generalSection.GenerateTable(2, UITable.Direction.Down, 20, 20, false, true);

		// Select for Machines or Languages
		ScriptedButton machinesButton = tabGeneral.GenerateButton("Machines", button_orange);
		UIEventListener.Get(machinesButton.gameObject).onClick += ShowLevelSelector;

		ScriptedButton languageButton = tabGeneral.GenerateButton("Languages", button_orange);
		UIEventListener.Get(languageButton.gameObject).onClick += ShowLanguageSelector;
		
		// Track as Whitelisted Device
		ScriptedButton trackAsWhiteListedDevice = generalSection.GenerateButton("Track as whitelisted", button_orange);
		// Switches the allowed-device state and recolors the panel to match, through
		// OnClickSwitchToWhiteListedDevice.
		UIEventListener.Get(trackAsWhiteListedDevice.gameObject).onClick += OnClickSwitchToWhiteListedDevice;

		// Destroy
		ScriptedButton destroyThisPanelButton = generalSection.GenerateButton("Destroy This Whole Panel\n(until scene change)", Color.blue);
		// Destroys only the panel object and leaves the instantiator alone, unlike the variant
		// below.
		UIEventListener.Get(destroyThisPanelButton.gameObject).onClick += onDestroyThisPanel;

		// Really, Destroy
		ScriptedButton destroyThisPanelForeverButton = generalSection.GenerateButton("Destroy This Whole Panel\n(until app restart)", Color.red);
		// Also sets the instantiator's don't-show flag and destroys the instantiator's GameObject
		// before destroying the panel.
		UIEventListener.Get(destroyThisPanelForeverButton.gameObject).onClick += onDestroyThisPanelForever;

		// Force show the pause button (for testing iap)
		ScriptedButton forceShowPauseButton = generalSection.GenerateButton("Show Pause Button", Color.red);
		// Flips pauseButton's active state on each press.
		UIEventListener.Get(forceShowPauseButton.gameObject).onClick += onShowPauseButton;
		
		// Memory Bloat
		ScriptedButton memoryBloatButton = generalSection.GenerateButton("MEMORY BLOAT (!CRASH!)", Color.red);
		// Starts an endless allocation coroutine and toggles the memory panel. No code in this
		// class stops the coroutine. Unity stops it only when this component's GameObject is
		// destroyed or made inactive.
		UIEventListener.Get(memoryBloatButton.gameObject).onClick += BloatMemory;


		// ***Notifications
		generalSection.GenerateSpace(10.0f, 40.0f);
		// The space and caption split the General section; the notification button sits under this
		// caption.
		generalSection.GenerateLabel("Push Notifications");

		// SendPushes - force send them all with the 2sec delay
		ScriptedButton sendAllButton = generalSection.GenerateButton("Send All (2sec delays)", Color.blue);
		// Posts two local notifications one and two seconds ahead, then asks
		// ScheduleNotificationManager for its test notifications.
		UIEventListener.Get(sendAllButton.gameObject).onClick += ForceAllPushNotifs;


		generalSection.GenerateSpace(10.0f, 40.0f);
		// _ Amp event knobs for testing
		ScriptedButton logAmpEversions = generalSection.GenerateButton("Log Amplitude Event Knobs", Color.blue);
		// Prints the stored "amplitude" PlayerPrefs string, or "none exist" when that key was
		// never written.
		UIEventListener.Get(logAmpEversions.gameObject).onClick += LogAmplitudeEvents;

		#endregion
		#region Resets
		ScriptedCollapsibleSection resetSection = GenerateCollapsibleSection(section_lightPurple, "Resets");

		// Shortens the bonus wheel's remaining wait through
		// BonusWheelManager.HackResetTimeToShortTimeRemaining.
		ScriptedButton thirtyCollectButton = resetSection.GenerateButton("Bonus Collect: 30sec Reset", button_periwinkleblue);
		UIEventListener.Get(thirtyCollectButton.gameObject).onClick += ThirtySecLeftBonusCollect;

		// Hard resets the bonus wheel, bonus collect and more-games bonus in that order, then
		// tries to show the login flow.
		ScriptedButton resetCollectButton = resetSection.GenerateButton("Reset All Bonuses", button_lightPurple);
		UIEventListener.Get(resetCollectButton.gameObject).onClick += ResetBonusCollect;

		ScriptedButton resetLevelsButton = resetSection.GenerateButton("Reset Machine Levels", button_lightYellow);
		UIEventListener.Get(resetLevelsButton.gameObject).onClick += ResetMachineLevels;

		ScriptedButton resetMoreGames = resetSection.GenerateButton("Reset More Games Bonus", button_lightYellow);
		UIEventListener.Get(resetMoreGames.gameObject).onClick += ResetMoreGamesClick;


		ScriptedButton clrThreeStarButton = resetSection.GenerateButton("Clear 3-Star", button_lightYellow);
		// Blanks the big win collections entry in PlayerPrefs, saves, and makes
		// BigWinCollectionsManager reload from it.
		UIEventListener.Get(clrThreeStarButton.gameObject).onClick += deleteBigWinData;

		resetSection.GenerateSpace(10.0f, 40.0f);

		ScriptedButton resetVipGift = resetSection.GenerateButton("Send VIP Friday Gift", button_lightYellow);
		// Collects the VIP Friday gift only when a VipFridayGift instance exists; otherwise the
		// press does nothing.
		UIEventListener.Get(resetVipGift.gameObject).onClick += ShowVIPRecognitionFriday;

		resetSection.GenerateSpace(10.0f, 40.0f);
		ScriptedButton showClubReport = resetSection.GenerateButton("Show Club Report", button_lightPurple);
		UIEventListener.Get(showClubReport.gameObject).onClick += OnShowClubReport;

		resetSection.GenerateSpace(10.0f, 40.0f);
		ScriptedButton wheelSTFU = resetSection.GenerateButton("Tell BonusWheelManager to STFU", button_orange, 0.0f, 100.0f);
		// Flips the BonusWheelManager GameObject between active and inactive. The four labels
		// below are the caption shown under the button.
		UIEventListener.Get(wheelSTFU.gameObject).onClick += BonusWheelManagerSTFU;
		resetSection.GenerateLabel("(^ allows refresh-on-minimize ^)", 600);
		resetSection.GenerateLabel("(^       date hacks to work        ^)", 600);
		resetSection.GenerateLabel("(^  but will make BonusWheel  ^)", 600);
		resetSection.GenerateLabel("(^        not work properly ;(        ^)", 600);
		#endregion
		#region Player
		ScriptedCollapsibleSection playerSection = GenerateCollapsibleSection(section_lightYellow, "Player");

		// Credits
		ScriptedTable creditsDisplay = playerSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
		// Two-column row: a fixed caption, then the playerCredits label that UpdatePlayerStats
		// rewrites.
		creditsDisplay.GenerateLabel("Credits:", 275);
		playerCredits = creditsDisplay.GenerateLabel("no credits info!", 275);

		// Two rows of three credit buttons. The -50% and +50% handlers round down to a multiple of
		// the machine's betBaseMult. The bet buttons add or subtract multiples of
		// currentPlayPrice.
		ScriptedTable creditsControlsTable = playerSection.GenerateTable(3, UITable.Direction.Down, 10, 10, false, true);
		ScriptedButton minus50PercentCreditsButton = creditsControlsTable.GenerateButton("-50%", button_blue);
		UIEventListener.Get(minus50PercentCreditsButton.gameObject).onClick += OnMinus50PercentButtonClicked;

		ScriptedButton setInitCreditsButton = creditsControlsTable.GenerateButton("initial", button_blue);
		UIEventListener.Get(setInitCreditsButton.gameObject).onClick += OnSetInitCreditsButtonClicked;

		ScriptedButton decCurrentBetCreditsButton = creditsControlsTable.GenerateButton("-bet", button_blue);
		UIEventListener.Get(decCurrentBetCreditsButton.gameObject).onClick += OnDecCurrentBetCreditsButtonClicked;

		ScriptedTable creditsControlsTable2 = playerSection.GenerateTable(3, UITable.Direction.Down, 10, 10, false, true);
		ScriptedButton plus50PercentCreditsButton = creditsControlsTable2.GenerateButton("+50%", button_blue);
		UIEventListener.Get(plus50PercentCreditsButton.gameObject).onClick += OnPlus50PercentButtonClicked;

		ScriptedButton addBetx10CreditsButton = creditsControlsTable2.GenerateButton("+10 bet", button_blue);
		UIEventListener.Get(addBetx10CreditsButton.gameObject).onClick += OnIncCurrentBetX10CreditsButtonClicked;

		ScriptedButton addBetCreditsButton = creditsControlsTable2.GenerateButton("+bet", button_blue);
		UIEventListener.Get(addBetCreditsButton.gameObject).onClick += OnIncCurrentBetCreditsButtonClicked;


		// Level
		ScriptedTable levelDisplay = playerSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
		// Two-column row: a fixed caption, then the level label. The "54" is placeholder text
		// until UpdatePlayerStats overwrites it.
		levelDisplay.GenerateLabel("Level", 275);
		playerLevel = levelDisplay.GenerateLabel("54", 275);

		// Five-column row of level buttons with explicit widths. The -25% and -1 buttons leave
		// level 1 unchanged. The raise buttons have no upper limit in this class.
		ScriptedTable levelControlsTable = playerSection.GenerateTable(5, UITable.Direction.Down, 20, 10, false, true);
		ScriptedButton levelDownPercentButton = levelControlsTable.GenerateButton("-25%", button_blue, 100);
		UIEventListener.Get(levelDownPercentButton.gameObject).onClick += OnLevelDownPercentButtonClicked;

		ScriptedButton levelDownButton = levelControlsTable.GenerateButton(" - ", button_blue, 80);
		UIEventListener.Get(levelDownButton.gameObject).onClick += OnLevelDownButtonClicked;

		ScriptedButton levelUpButton = levelControlsTable.GenerateButton(" + ", button_blue, 80);
		UIEventListener.Get(levelUpButton.gameObject).onClick += OnLevelUpButtonClicked;

		ScriptedButton levelUpBigButton = levelControlsTable.GenerateButton("+25", button_blue, 100);
		UIEventListener.Get(levelUpBigButton.gameObject).onClick += OnLevelUpBigButtonClicked;

		ScriptedButton levelUpHugeButton = levelControlsTable.GenerateButton("+100", button_blue, 100);
		UIEventListener.Get(levelUpHugeButton.gameObject).onClick += OnLevelUpHugeButtonClicked;



		ScriptedButton resetPlayerButton = playerSection.GenerateButton("Reset Player", button_blue);
		// Resets player data, then runs the same quit countdown as RESTART GAME.
		UIEventListener.Get(resetPlayerButton.gameObject).onClick += OnResetPlayerButtonClicked;
		#endregion

		// Game.currentScene is read once while building, so this section reflects the scene the
		// panel was built in.
		if (Game.currentScene == Game.GameScenes.LOBBY)
		{
			#region Main Menu
			ScriptedCollapsibleSection mainMenuSection = GenerateCollapsibleSection(section_orange, "Main Menu/Lobby");

			ScriptedTable mainMenuWalletTable = mainMenuSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
			// Makes the login, deeplink, sale and events managers each simulate their start.
			ScriptedButton simulateStartupPopupsButton = mainMenuWalletTable.GenerateButton("Simulate Startup Popups", Color.blue);
			UIEventListener.Get(simulateStartupPopupsButton.gameObject).onClick += SimulateStartupPopups;
			mainMenuSection.GenerateLabel("Bonus Wheel");
			// Sets a static flag so the next bonus wheel spin lands on the jackpot, then hides the
			// tweak panel.
			ScriptedButton forceBonusWheelJackpot = mainMenuSection.GenerateButton("Next Spin = Jackpot", Color.cyan);
			UIEventListener.Get(forceBonusWheelJackpot.gameObject).onClick += OnBonusWheelJackpotClicked;
			#endregion
		}

		#region Reel Cheats
		// Reel cheats are built only in the game scene. In any other scene reelButtons stays empty
		// and none of these checkboxes exist.
		if (Game.currentScene == Game.GameScenes.game)
		{
			ScriptedCollapsibleSection reelCheatsSection = GenerateCollapsibleSection(section_orange, "Reel Cheats");
			ScriptedCheckbox checkbox;

			// Two-column table of checkbox and label pairs. Each checkbox starts from the engine's
			// current flag, so a rebuilt panel shows the live state.
			ScriptedTable reelCheatsTable = reelCheatsSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);

			// Freespin
			if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.freespinSymbolInfo != string.Empty)
			{
				// The freespin and minigame rows appear only when the machine's description string
				// differs from string.Empty. That same string becomes the row's label.
				checkbox = reelCheatsTable.GenerateCheckbox(false);
				checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceFreespin;
				checkbox.Checkbox.onStateChange += OnForceFreespinClicked;
				reelCheatsTable.GenerateLabel(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.freespinSymbolInfo, 325);
				checkbox.gameObject.SetActive(true);
			}

			// Minigame
			if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.minigameSymbolInfo != string.Empty)
			{
				checkbox = reelCheatsTable.GenerateCheckbox(false);
				checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceMinigame;
				checkbox.Checkbox.onStateChange += OnForceMinigameClicked;
				reelCheatsTable.GenerateLabel(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.minigameSymbolInfo, 325);
				checkbox.gameObject.SetActive(true);
			}

			//scatter
			if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsSymbolAvailable(SlotMachine.SYMBOL_SCATTER))
			{
				// The scatter row and the two jackpot rows below appear only when the machine
				// reports that symbol as available.
				checkbox = reelCheatsTable.GenerateCheckbox(false);
				checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceScatter;
				checkbox.Checkbox.onStateChange += OnForceScatterClicked;
				reelCheatsTable.GenerateLabel("Get a Scatter", 275);
				checkbox.gameObject.SetActive(true);
			}

			//jackpot
			if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsSymbolAvailable(SlotMachine.SYMBOL_JACKPOT))
			{
				checkbox = reelCheatsTable.GenerateCheckbox(false);
				checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceJackpot;
				checkbox.Checkbox.onStateChange += OnForceJackpotClicked;
				checkbox.gameObject.SetActive(true);
				reelCheatsTable.GenerateLabel("Get the Jackpot", 275);

				// Second jackpot row for a separate flag, debugGuaranteeJackpotSymbols,
				// independent of debugForceJackpot.
				checkbox = reelCheatsTable.GenerateCheckbox(false);
				checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugGuaranteeJackpotSymbols;
				checkbox.Checkbox.onStateChange += OnGuaranteeJackpotSymbolsClicked;
				checkbox.gameObject.SetActive(true);
				reelCheatsTable.GenerateLabel("Get Jackpot Symbols", 275);
			}

			// cheat: force line
			checkbox = reelCheatsTable.GenerateCheckbox(false);
			// Always shown. Turning it on also copies the current reel button labels into
			// debugFixedResults through SetFixedResults.
			checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceFixed;
			checkbox.Checkbox.onStateChange += OnCheatEnabledCheckboxClicked;
			reelCheatsTable.GenerateLabel("Use Fixed Line", 275);

			//row for each reel
			int reels = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels;
			// Grid width: machines with 9 or more reels wrap three per row, and smaller ones use a
			// single row. For example, 5 reels give one row of 5, 9 reels give 3 rows of 3, and 15
			// reels give 5 rows of 3.
			int reelsPerRow = (reels >= 9) ? 3 : reels;
			ScriptedGrid reelTable = reelCheatsSection.GenerateGrid(UIGrid.Arrangement.Horizontal, UIGrid.Center.Middle, reelsPerRow, 100, 100, false, true);

			// Every reel button starts as "??", which SetFixedResults treats as "no forced
			// symbol". Pressing one cycles it through the machine's symbols.
			for (int i = 0; i < reels; ++i)
			{
				reelButtons.Add(reelTable.GenerateButton("??", Color.gray, 80));
				// All reel buttons share OnSetToNextSymbol, which finds the pressed button through
				// the sender.
				UIEventListener.Get(reelButtons[reelButtons.Count - 1].gameObject).onClick += OnSetToNextSymbol;
			}

			// specific machine buttons:
			ScriptedTable specificTable = reelCheatsSection.GenerateTable(1, UITable.Direction.Down, 10, 10, false, true);
			// Extra buttons only for TheFruit. Each fills reelButtons with symbol codes from a
			// fixed list and then refreshes debugFixedResults.
			if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.TheFruit)
			{
				ScriptedButton scatterButton = specificTable.GenerateButton("Make All Fruit Scatter", button_lightYellow);
				UIEventListener.Get(scatterButton.gameObject).onClick += OnTheFruitScatter1Clicked;
				ScriptedButton scatter2Button = specificTable.GenerateButton("Make All Bar Scatter", button_lightYellow);
				UIEventListener.Get(scatter2Button.gameObject).onClick += OnTheFruitScatter2Clicked;
				ScriptedButton scatter3Button = specificTable.GenerateButton("Randomly Make Two 7s", button_lightYellow);
				UIEventListener.Get(scatter3Button.gameObject).onClick += OnTheFruitScatter3Clicked;
			}

			// 2nd column
			ScriptedTable extras = reelCheatsSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
			// Ludicrous Exp
			checkbox = extras.GenerateCheckbox(false);
			// Second checkbox table, for experience, big-win, rubies, loss and double-up flags.
			// Each checkbox starts from the flag's current stored value.
			checkbox.Checkbox.isChecked = PlayerScore.Instance.forceFastExp;
			checkbox.Checkbox.onStateChange += OnEarnFastExperienceClicked;
			extras.GenerateLabel("Ludicrous EXP", 275);

			// No Exp
			checkbox = extras.GenerateCheckbox(false);
			checkbox.Checkbox.isChecked = PlayerScore.Instance.forceNoExp;
			checkbox.Checkbox.onStateChange += OnEarnNoExperienceClicked;
			extras.GenerateLabel("No EXP", 275);

			// Big Wins
			checkbox = extras.GenerateCheckbox(false);
			checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugGetBigWins;
			checkbox.Checkbox.onStateChange += OnGetBigWinsClicked;
			extras.GenerateLabel("Big Wins", 275);

			// Rubies
			checkbox = extras.GenerateCheckbox(false);
			checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceRubies;
			checkbox.Checkbox.onStateChange += OnForceRubiesClicked;
			extras.GenerateLabel("Force Rubies", 275);

			// Force Loss
			checkbox = extras.GenerateCheckbox(false);
			checkbox.Checkbox.isChecked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceLoss;
			checkbox.Checkbox.onStateChange += OnForceLossClicked;
			extras.GenerateLabel("Force Loss", 275);

			// ForceWin double up
			checkbox = extras.GenerateCheckbox(false);
			// Reads the static cheat flag directly; ToggleDoubleUpWinHack writes it back
			// unchanged.
			checkbox.Checkbox.isChecked = Game.DubZilch.cheat;
			checkbox.Checkbox.onStateChange += ToggleDoubleUpWinHack;
			extras.GenerateLabel("Force Win Double Up", 275);

			reelCheatsSection.GenerateSpace(10.0f, 40.0f);


			// Queen's Favor controls exist only while its manager does. The row label reads "House
			// Prize" or "Queen's Favor" depending on IsHousePrize when the panel is built.
			if (QueensFavorManager.Instance != null)
			{
				ScriptedGrid grid = reelCheatsSection.GenerateGrid(UIGrid.Arrangement.Horizontal, UIGrid.Center.Up, 2, 280, 90);
				grid.GenerateLabel((QueensFavorManager.IsHousePrize) ? "House Prize" : "Queen's Favor", 0, 0);
				ScriptedButton resetQueensFavorButton = grid.GenerateButton("RESET", Color.red);
				UIEventListener.Get(resetQueensFavorButton.gameObject).onClick += ResetQueensFavor;

				ScriptedButton queensAddWinCreditsButton = grid.GenerateButton("+50% wins", button_pink);
				UIEventListener.Get(queensAddWinCreditsButton.gameObject).onClick += QueensAddWin;

				ScriptedButton queensSubtractWinCreditsButton = grid.GenerateButton("-75% spins", button_pink);
				UIEventListener.Get(queensSubtractWinCreditsButton.gameObject).onClick += QueensSubtractSpin;
			}

			#endregion
		}

		#region RNG God
		// Single column of buttons. Each calls one SlotsRNGGod debug hook or sets one of its
		// fields, and the Player Info HUD shows the result on its next refresh.
		ScriptedCollapsibleSection rngGodSection = GenerateCollapsibleSection(section_blue, "RNG God");
		ScriptedTable rngTable = rngGodSection.GenerateTable(1, UITable.Direction.Down, 10, 10, false, true);
		ScriptedButton boostThemButton = rngTable.GenerateButton("set last load -8 days", button_blue);
		UIEventListener.Get(boostThemButton.gameObject).onClick += OnSetReturningUserButtonClicked;

		ScriptedButton boostThemButton3 = rngTable.GenerateButton("set early session", button_blue);
		UIEventListener.Get(boostThemButton3.gameObject).onClick += OnSetEarlySessionButtonClicked;

		ScriptedButton boostThemButton4 = rngTable.GenerateButton("set mini boosted spins", button_blue);
		UIEventListener.Get(boostThemButton4.gameObject).onClick += OnSetMiniBoostButtonClicked;

		// engagement day incentive hack
		ScriptedButton engagementBoost = rngTable.GenerateButton("add engagement day", button_blue);
		UIEventListener.Get(engagementBoost.gameObject).onClick += OnAddEngagementDayButtonClicked;

		// lucky day hack
		ScriptedButton luckyHack = rngTable.GenerateButton("try next lucky day", button_blue);
		UIEventListener.Get(luckyHack.gameObject).onClick += OnTryNextLuckyDayButtonClicked;

		ScriptedButton luckyHack2 = rngTable.GenerateButton("make lucky day", button_blue);
		UIEventListener.Get(luckyHack2.gameObject).onClick += OnMakeLuckyDayButtonClicked;

		ScriptedButton newAppHack = rngTable.GenerateButton("set new app version", button_blue);
		UIEventListener.Get(newAppHack.gameObject).onClick += OnSetNewAppVersionButtonClicked;

		ScriptedButton engageHack = rngTable.GenerateButton("long sess short timer", button_blue);
		UIEventListener.Get(engageHack.gameObject).onClick += OnLongSessButtonClicked;

		ScriptedButton engageHack2 = rngTable.GenerateButton("toggle long sess enable", button_blue);
		UIEventListener.Get(engageHack2.gameObject).onClick += OnLongSessEnButtonClicked;
		#endregion
		#region Tournaments
		ScriptedCollapsibleSection tournamentSection = GenerateCollapsibleSection(section_red, "BYOC Tourneys");
		// Speeds up tournaments only when a BYOCTournamentManager instance exists; otherwise the
		// press does nothing.
		ScriptedButton byocSpeedUpButton = tournamentSection.GenerateButton("speed up tourneys", button_blue);
		UIEventListener.Get(byocSpeedUpButton.gameObject).onClick += OnSpeedUpTourneysButtonClicked;
		#endregion
		#region Game Events
		// Buttons that call GameEventsManager directly. The ticket buttons pass +10 and -9 to
		// allEventsPlusTickets.
		ScriptedCollapsibleSection gameEventSection = GenerateCollapsibleSection(section_red, "Game Events");

		ScriptedButton resetEventsButton = gameEventSection.GenerateButton("Reset Game Events", button_lightYellow);
		UIEventListener.Get(resetEventsButton.gameObject).onClick += OnResetGameEvents;

		ScriptedButton gameEventTicketsButtonPlus = gameEventSection.GenerateButton("+10 Tickets", button_lightYellow);
		UIEventListener.Get(gameEventTicketsButtonPlus.gameObject).onClick += OnAddGameEventTickets;

		ScriptedButton gameEventTicketsButtonMinus = gameEventSection.GenerateButton("-9 Tickets", button_lightYellow);
		UIEventListener.Get(gameEventTicketsButtonMinus.gameObject).onClick += OnSubGameEventTickets;

		ScriptedButton gameEventsAlmostComplete = gameEventSection.GenerateButton("Set Almost Complete", button_lightYellow);
		UIEventListener.Get(gameEventsAlmostComplete.gameObject).onClick += OnAlmostCompleteGameEvents;
		#endregion
		#region Daily Goals
		// The Goal, Tier, Next Goals and New Day buttons first clear the window queue and close
		// the current window. New Day and both Next Goals buttons then reopen the daily goals
		// popup. Almost New Day skips both steps.
		ScriptedCollapsibleSection dailyGoalSection = GenerateCollapsibleSection(section_lightGreen, "Daily Goals");

		// New Day
		ScriptedTable dailyGoalTable = dailyGoalSection.GenerateTable(1, UITable.Direction.Down, 10, 10, false, true);
		ScriptedButton dailyNewDayButton = dailyGoalTable.GenerateButton("New Day", button_lightPurple);
		UIEventListener.Get(dailyNewDayButton.gameObject).onClick += OnDailyGoalNewDayButtonClicked;

		// Next Goals
		ScriptedButton dailyNextGoalsButton = dailyGoalTable.GenerateButton("Next Goals", button_lightPurple);
		UIEventListener.Get(dailyNextGoalsButton.gameObject).onClick += OnDailyGoalNextButtonClicked;

		// Next Goals w/ email
		ScriptedButton dailyNextGoalsEmailButton = dailyGoalTable.GenerateButton("Next Goals w/Email", button_lightPurple);
		UIEventListener.Get(dailyNextGoalsEmailButton.gameObject).onClick += OnDailyGoalNextWithEmailButtonClicked;

		// Complete a Goals
		ScriptedButton dailyCompleteAGoalButton = dailyGoalTable.GenerateButton("Complete A Goal", button_lightPurple);
		UIEventListener.Get(dailyCompleteAGoalButton.gameObject).onClick += OnCompleteAGoalButtonClicked;

		// Complete a Tier
		ScriptedButton dailyCompleteATierButton = dailyGoalTable.GenerateButton("Complete A Tier", button_lightPurple);
		UIEventListener.Get(dailyCompleteATierButton.gameObject).onClick += OnCompleteATierButtonClicked;

		// Almost New Day
		ScriptedButton dailyAlmostNewDayButton = dailyGoalTable.GenerateButton("Almost New Day", button_lightPurple);
		UIEventListener.Get(dailyAlmostNewDayButton.gameObject).onClick += OnDailyGoalAlmostNewDayButtonClicked;
		#endregion
		#region Achiev Levels
		// Buttons that reset or finish the achievement-based level through
		// AchievementLevelingManager.
		ScriptedCollapsibleSection taLev = GenerateCollapsibleSection(section_lightGreen, "Achievement Levels");
		ScriptedButton taLevReset = taLev.GenerateButton("RESET Achiev Levs", button_blue);
		UIEventListener.Get(taLevReset.gameObject).onClick += OnResetAchievementBasedLevel;

		ScriptedButton taFin = taLev.GenerateButton("Finish Achiev Lev", button_lightPurple);
		UIEventListener.Get(taFin.gameObject).onClick += OnFinishAchLevButtonClicked;
		#endregion
		#region Login Streak
		// The login streak caption and table are added to the Achievement Levels section, not to a
		// section of their own.
		taLev.GenerateLabel("Login Streak", 275);

		ScriptedTable lsTable = taLev.GenerateTable(1, UITable.Direction.Down, 10, 10, false, true);

		// Advance a day
		ScriptedButton lsAdvanceDayButton = lsTable.GenerateButton("Advance Day", button_lightPurple);
		UIEventListener.Get(lsAdvanceDayButton.gameObject).onClick += OnLoginStreakAdvanceDayButtonClicked;

		ScriptedButton lsDoLoginButton = lsTable.GenerateButton("Do Login", button_lightPurple);
		UIEventListener.Get(lsDoLoginButton.gameObject).onClick += OnLoginStreakDoLoginButtonClicked;
		#endregion
		#region Debug HUDs
		// Buttons that open HUDs or debug panels, plus three toggles. The toggles flip their
		// target on each press and do not rewrite their own SHOW labels.
		ScriptedCollapsibleSection hudDebugSection = GenerateCollapsibleSection(section_pink, "Debug HUDs");
		ScriptedButton addedCreditsButton = hudDebugSection.GenerateButton("See Added Credits Trace", Color.cyan);
		UIEventListener.Get(addedCreditsButton.gameObject).onClick += ShowAddedCreditsDebug;

		ScriptedButton lastSpinHUDButton = hudDebugSection.GenerateButton("See Last Spin Breakdown", Color.cyan);
		UIEventListener.Get(lastSpinHUDButton.gameObject).onClick += OnLastSpinHUDButtonClick;

		ScriptedButton clubPointsButton = hudDebugSection.GenerateButton("See Club Points Trace", Color.cyan);
		UIEventListener.Get(clubPointsButton.gameObject).onClick += ShowClubPointsDebug;

		ScriptedButton debugInfoPanelButton = hudDebugSection.GenerateButton("Debug Info Panel", Color.grey);
		UIEventListener.Get(debugInfoPanelButton.gameObject).onClick += OnClickDebugInfoPanel;

		ScriptedButton randomHudButton = hudDebugSection.GenerateButton("Player Info HUD", Color.yellow);
		UIEventListener.Get(randomHudButton.gameObject).onClick += OnClickRandomHud;

		ScriptedButton queuedWindowsButton = hudDebugSection.GenerateButton("See Queued Windows", Color.grey);
		UIEventListener.Get(queuedWindowsButton.gameObject).onClick += OnClickDebugQueuedWindows;

		ScriptedButton cameraEventTraceButton = hudDebugSection.GenerateButton("Camera Event Trace", button_periwinkleblue);
		UIEventListener.Get(cameraEventTraceButton.gameObject).onClick += OnClickDebugCameraEvents;

		ScriptedButton rateRecommendDebugButton = hudDebugSection.GenerateButton("Rate Recommend Debug", button_periwinkleblue);
		UIEventListener.Get(rateRecommendDebugButton.gameObject).onClick += OnClickDebugRateRecommendPanel;

		ScriptedButton vipInfoButton = hudDebugSection.GenerateButton("VIP HUD", Color.green);
		UIEventListener.Get(vipInfoButton.gameObject).onClick += ShowVipDebug;

		ScriptedButton slotsEngineButton = hudDebugSection.GenerateButton("Slots Engine", Color.grey);
		UIEventListener.Get(slotsEngineButton.gameObject).onClick += OnClickDebugSlotsEngine;

		ScriptedButton lastHitButton = hudDebugSection.GenerateButton("Last Hit Window", Color.grey);
		UIEventListener.Get(lastHitButton.gameObject).onClick += OnClickDebugLastHit;

		ScriptedButton debugBackend = hudDebugSection.GenerateButton("Debug Backend", Color.grey);
		UIEventListener.Get(debugBackend.gameObject).onClick += DebugBackend;

		ScriptedButton debugEvents = hudDebugSection.GenerateButton("Debug events", Color.grey);
		UIEventListener.Get(debugEvents.gameObject).onClick += DebugEvents;

		ScriptedButton debugTutorial = hudDebugSection.GenerateButton("See Queued Tutorials", Color.grey);
		UIEventListener.Get(debugTutorial.gameObject).onClick += OnClickDebugTutorials;

		ScriptedButton debugReels = hudDebugSection.GenerateButton("Reels Manager State: SHOW", Color.grey);
		UIEventListener.Get(debugReels.gameObject).onClick += OnToggleReelsManager;

		ScriptedButton fpsPanelButton = hudDebugSection.GenerateButton("Frame Rate: SHOW", Color.grey);
		UIEventListener.Get(fpsPanelButton.gameObject).onClick += OnToggleFPS;

		ScriptedButton memoryUseButton = hudDebugSection.GenerateButton("Memory Use: SHOW", Color.grey);
		UIEventListener.Get(memoryUseButton.gameObject).onClick += OnToggleMemoryUse;
		#endregion
		#region Sampling
		// All four sample buttons share OnSamplerButtonClick, which picks the sample count from
		// the pressed button's GameObject name.
		ScriptedCollapsibleSection samplingSection = GenerateCollapsibleSection(section_red, "Sampling");
		ScriptedButton resetSamplingButton = samplingSection.GenerateButton("Clear Sample Data", Color.white);
		UIEventListener.Get(resetSamplingButton.gameObject).onClick += OnResetSamplingClick;

		ScriptedButton sample1kButton = samplingSection.GenerateButton("Sample 1k Plays", Color.red);
		UIEventListener.Get(sample1kButton.gameObject).onClick += OnSamplerButtonClick;

		ScriptedButton sample10kButton = samplingSection.GenerateButton("Sample 10k Plays", Color.red);
		UIEventListener.Get(sample10kButton.gameObject).onClick += OnSamplerButtonClick;

		ScriptedButton sample100kButton = samplingSection.GenerateButton("Sample 100k Plays", Color.red);
		UIEventListener.Get(sample100kButton.gameObject).onClick += OnSamplerButtonClick;

		ScriptedButton sample1MButton = samplingSection.GenerateButton("Sample 1M Plays", Color.red);
		UIEventListener.Get(sample1MButton.gameObject).onClick += OnSamplerButtonClick;
		#endregion
		#region Blazing Factory
		// Only for BlazingFactory machines. One button runs the full RTP calculation with
		// printing; the other shows the HUD that Update keeps live.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.BlazingFactory)
		{
			ScriptedCollapsibleSection blazingFactorySection = GenerateCollapsibleSection(section_green, "Blazing Factory");

			ScriptedButton parsRunButton = blazingFactorySection.GenerateButton("PARS sheet calc", Color.cyan);
			UIEventListener.Get(parsRunButton.gameObject).onClick += OnPARSCalcButtonClick;

			ScriptedButton blazingHUDButton = blazingFactorySection.GenerateButton("Blazing HUD", Color.yellow);
			UIEventListener.Get(blazingHUDButton.gameObject).onClick += OnBlazingHUDButtonClick;
		}
		#endregion
		#region Store
		// Store section: VIP level controls, offer resets, sale progression, direct limited-time
		// offer grants, the scratcher checkbox and purchase shortcuts.
		ScriptedCollapsibleSection storeSection = GenerateCollapsibleSection(section_white, "Store");

		//VIP
		ScriptedTable storeVIPDisplay = storeSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
		// Two-column row: a caption, then playerVipLevel. The "25" is placeholder text until
		// UpdatePlayerStats writes the real level.
		storeVIPDisplay.GenerateLabel("Vip Level : ", 300);
		playerVipLevel = storeVIPDisplay.GenerateLabel("25", 300);

		// Three-column row: "-" drops one VIP level, RESET zeroes the points, "+" raises one
		// level.
		ScriptedTable vipControlsTable = storeSection.GenerateTable(3, UITable.Direction.Down, 10, 10, false, true);
		ScriptedButton vipRemovePointsButton = vipControlsTable.GenerateButton(" - ", Color.red);
		UIEventListener.Get(vipRemovePointsButton.gameObject).onClick += DeductVipLevel;

		ScriptedButton resetVipButton = vipControlsTable.GenerateButton("RESET", Color.red);
		UIEventListener.Get(resetVipButton.gameObject).onClick += OnResetVipLevelButtonClicked;

		ScriptedButton vipAddPointButton = vipControlsTable.GenerateButton(" + ", Color.red);
		UIEventListener.Get(vipAddPointButton.gameObject).onClick += AddVipLevel;

		ScriptedButton vipComplimentaryRefreshButton = storeSection.GenerateButton("Refresh Complimentary VIP Perks", button_lightYellow);
		UIEventListener.Get(vipComplimentaryRefreshButton.gameObject).onClick += RefreshVipPerk;

		//Resets
		ScriptedButton resetLTOPerksButton = storeSection.GenerateButton("Reset LT Perks", Color.red);
		UIEventListener.Get(resetLTOPerksButton.gameObject).onClick += ResetLTPerks;

		ScriptedButton resetVIPLTOPerksButton = storeSection.GenerateButton("Reset VIP LT Perks", Color.red);
		UIEventListener.Get(resetVIPLTOPerksButton.gameObject).onClick += ResetVIPLTPerks;

		ScriptedButton resetNORMALLTOPerksButton = storeSection.GenerateButton("Reset Normal LT Perks", Color.red);
		UIEventListener.Get(resetNORMALLTOPerksButton.gameObject).onClick += ResetNORMALLTPerks;

		ScriptedButton spawnThreeMinuteSaleButton = storeSection.GenerateButton("1-Minute Sale: SHOW NEXT!", Color.red);
		UIEventListener.Get(spawnThreeMinuteSaleButton.gameObject).onClick += ThreeMinutesSales;

		ScriptedButton spawnSaleButton = storeSection.GenerateButton("Sales: SHOW NEXT!", Color.red);
		UIEventListener.Get(spawnSaleButton.gameObject).onClick += ProgressSale;

		ScriptedButton resetSeasonalSaleStateButton = storeSection.GenerateButton("Reset Seasonal Sale", Color.red);
		UIEventListener.Get(resetSeasonalSaleStateButton.gameObject).onClick += ResetSeasonalSale;

		// Each offer button below is added only when SalesHandler.GameAllowsSale accepts its sale
		// type, so buttons for disallowed types never appear.
		storeSection.GenerateLabel("Direct LTO Activation", 300);
		if (SalesHandler.GameAllowsSale((SaleType.TimedSale1_Jackpot)))
		{
			ScriptedButton spawnJackpotLTOButton = storeSection.GenerateButton("5x Jackpot", Color.yellow);
			UIEventListener.Get(spawnJackpotLTOButton.gameObject).onClick += Give5xJackpotLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale2_Tournament)))
		{
			ScriptedButton spawnHalfOffTourneyButton = storeSection.GenerateButton("50% off Tourney", Color.yellow);
			UIEventListener.Get(spawnHalfOffTourneyButton.gameObject).onClick += GiveHalfOffTourneyLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale3_DoubleUp)))
		{
			ScriptedButton spawnDubUpButton = storeSection.GenerateButton("2nd Chance DubUp", Color.yellow);
			UIEventListener.Get(spawnDubUpButton.gameObject).onClick += Give2ndChanceDubUpLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale4_Respin)))
		{
			ScriptedButton spawnRespinsButton = storeSection.GenerateButton("Respin Free Spins", Color.yellow);
			UIEventListener.Get(spawnRespinsButton.gameObject).onClick += GiveRespinFreeSpinsLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale5_UnlockMachines)))
		{
			ScriptedButton spawnUnlockMachinesButton = storeSection.GenerateButton("Unlock Machines", Color.yellow);
			UIEventListener.Get(spawnUnlockMachinesButton.gameObject).onClick += GiveUnlockMachinesLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale6_VipFastTrack)))
		{
			ScriptedButton spawnVipPointsButton = storeSection.GenerateButton("2x VIP Points", Color.yellow);
			UIEventListener.Get(spawnVipPointsButton.gameObject).onClick += Give2xVIPPointsLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale7_2xChanceToWinJackpot)))
		{
			ScriptedButton spawn2xJackpotChanceButton = storeSection.GenerateButton("2x Jackpot Ch", Color.yellow);
			UIEventListener.Get(spawn2xJackpotChanceButton.gameObject).onClick += Give2xJackpotChanceLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale8_2xXP)))
		{
			ScriptedButton spawn2xMachineXPButton = storeSection.GenerateButton("2x XP", Color.yellow);
			UIEventListener.Get(spawn2xMachineXPButton.gameObject).onClick += Give2xXPLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale9_2xQueensFavorWinning)))
		{
			ScriptedButton spawn2xHousePrizeButton = storeSection.GenerateButton("2x House Prize", Color.yellow);
			UIEventListener.Get(spawn2xHousePrizeButton.gameObject).onClick += Give2xHousePrizeLTO;
		}

		if (SalesHandler.GameAllowsSale((SaleType.TimedSale10_2xTournamentWinning)))
		{
			ScriptedButton spawn2xTourneyPrizeButton = storeSection.GenerateButton("2x Tourney Prize", Color.yellow);
			UIEventListener.Get(spawn2xTourneyPrizeButton.gameObject).onClick += Give2xTourneyPrizeLTO;
		}

		ScriptedTable scratcherHackTable = storeSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
		scratcherHackTable.GenerateLabel("Scratcher Iteration Cheat: ", 300);
		// The checkbox always starts unchecked, whatever ScratchCardHandler.toggleIter holds. Each
		// change writes the new state there.
		ScriptedCheckbox scratcherHackCheckbox = scratcherHackTable.GenerateCheckbox(false);
		scratcherHackCheckbox.Checkbox.onStateChange += ToggleScratcherIteration;

		ScriptedButton spawnNoAdsCheckbox = storeSection.GenerateButton("Remove Ads: PURCHASE!", Color.red);
		// These three buttons start a purchase through PurchaseProxy or a server collection
		// through SubscriptionHandler.
		UIEventListener.Get(spawnNoAdsCheckbox.gameObject).onClick += PurchaseNoAds;

		ScriptedButton spawnSecondJackpotCheckbox = storeSection.GenerateButton("2nd Jackpot: PURCHASE!", Color.red);
		UIEventListener.Get(spawnSecondJackpotCheckbox.gameObject).onClick += PurchaseSecondJackpotWedge;

		ScriptedButton spawnSubscriptionsCheckbox = storeSection.GenerateButton("Subscriptions: COLLECT NOW!", Color.red);
		UIEventListener.Get(spawnSubscriptionsCheckbox.gameObject).onClick += CollectSubscription;
		#endregion
		#region Date & Time
		ScriptedCollapsibleSection dateTimeSection = GenerateCollapsibleSection(section_blue, "Date & Time");

		// Two-column row: a caption, then currentDate. The date handlers rewrite currentDate from
		// DateTimeCheat.GetSimulatedDate after each change.
		ScriptedTable simulatedDateTable = dateTimeSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
		simulatedDateTable.GenerateLabel("Simulated Date:", 300);
		currentDate = simulatedDateTable.GenerateLabel(DateTimeCheat.GetSimulatedDate(), 300);

		// Three-column layout. Rows are -21/space/+21, -14/space/+14, -1/RESET/+1, then the
		// "(Minimize)" caption between two spaces, then the quiet -1/RESET/+1 row. The spaces keep
		// every button in its column.
		ScriptedTable daysTable = dateTimeSection.GenerateTable(3, UITable.Direction.Down, 10, 10, false, true);
		minus21days = daysTable.GenerateButton("-21", Color.blue);
		UIEventListener.Get(minus21days.gameObject).onClick += AddDays;
		daysTable.GenerateSpace(50, 50);
		plus21days = daysTable.GenerateButton("+21", Color.blue);
		UIEventListener.Get(plus21days.gameObject).onClick += AddDays;

		minus14days = daysTable.GenerateButton("-14", Color.blue);
		UIEventListener.Get(minus14days.gameObject).onClick += AddDays;
		daysTable.GenerateSpace(50, 50);
		plus14days = daysTable.GenerateButton("+14", Color.blue);
		UIEventListener.Get(plus14days.gameObject).onClick += AddDays;

		minus1days = daysTable.GenerateButton("-1", Color.blue);
		UIEventListener.Get(minus1days.gameObject).onClick += AddDays;

		ScriptedButton resetDaysButton = daysTable.GenerateButton("RESET", Color.red);
		UIEventListener.Get(resetDaysButton.gameObject).onClick += OnResetDays;

		plus1days = daysTable.GenerateButton("+1", Color.blue);
		UIEventListener.Get(plus1days.gameObject).onClick += AddDays;

		daysTable.GenerateSpace(10, 10);
		daysTable.GenerateLabel("(Minimize)");
		daysTable.GenerateSpace(10, 10);


		// The quiet -1 and +1 buttons reach DateTimeCheat.AddDays with false as the second
		// argument. This RESET calls the same handler as the one above.
		minus1daysQuiet = daysTable.GenerateButton("-1", Color.blue);
		UIEventListener.Get(minus1daysQuiet.gameObject).onClick += AddDays;

		ScriptedButton resetDaysQuietButton = daysTable.GenerateButton("RESET", Color.red);
		UIEventListener.Get(resetDaysQuietButton.gameObject).onClick += OnResetDays;

		plus1daysQuiet = daysTable.GenerateButton("+1", Color.blue);
		UIEventListener.Get(plus1daysQuiet.gameObject).onClick += AddDays;


		ScriptedButton restartGameButton = dateTimeSection.GenerateButton("RESTART GAME", Color.red);
		// Runs the quit countdown without resetting any data.
		UIEventListener.Get(restartGameButton.gameObject).onClick += doExitApp;

		ScriptedTable timeScaleTable = dateTimeSection.GenerateTable(2, UITable.Direction.Down, 10, 10, false, true);
		timeScaleTable.GenerateLabel("TimeScale ", 300);
		timeScaleValue = timeScaleTable.GenerateLabel("1.00 ", 200);

		// Six-column row of time scale presets. The colors only set the buttons apart; every press
		// goes through TimeScaleSliderChange.
		ScriptedTable timeScaleSlider = dateTimeSection.GenerateTable(6, UITable.Direction.Down, 10, 10, false, true);

		timePlusQuarter = timeScaleSlider.GenerateButton(".25", new Color(.25f, .25f, 1), 80, 80, 0, 0);
		timePlusHalf = timeScaleSlider.GenerateButton(".5", new Color(.50f, .50f, .9f), 80, 80, 0, 0);
		timePluseThreeQuarter = timeScaleSlider.GenerateButton(".75", new Color(.75f, .75f, .85f), 80, 80, 0, 0);
		timeOne = timeScaleSlider.GenerateButton("1", new Color(.8f, .8f, .8f), 80, 80, 0, 0);
		timePlusOneAndHalf = timeScaleSlider.GenerateButton("1.5", Color.red, 80, 80, 0, 0);
		timePlusTwo = timeScaleSlider.GenerateButton("2", new Color(1, .35f, 0), 80, 80, 0, 0);

		UIEventListener.Get(timePlusQuarter.gameObject).onClick += TimeScaleSliderChange;
		UIEventListener.Get(timePlusHalf.gameObject).onClick += TimeScaleSliderChange;
		UIEventListener.Get(timePluseThreeQuarter.gameObject).onClick += TimeScaleSliderChange;
		UIEventListener.Get(timeOne.gameObject).onClick += TimeScaleSliderChange;
		UIEventListener.Get(timePlusOneAndHalf.gameObject).onClick += TimeScaleSliderChange;
		UIEventListener.Get(timePlusTwo.gameObject).onClick += TimeScaleSliderChange;
		#endregion
		#region Ads
		ScriptedCollapsibleSection adsSection = GenerateCollapsibleSection(section_green, "Ads");

		ScriptedTable videoTable = adsSection.GenerateTable(2, UITable.Direction.Down, 20, 20, false, true);
		// videoAdsHack is stored because its handler rewrites this label. The Force Ads button
		// created next is not stored, so its handler edits the sender directly.
		videoAdsHack = videoTable.GenerateButton("Video Ads\nHack: OFF", button_lightYellow);
		//force ads to appear whether they had any or not
		UIEventListener.Get(videoTable.GenerateButton("Force Ads\nHack: OFF", button_lightYellow).gameObject).onClick += ForceAdsToShow;
		UIEventListener.Get(videoAdsHack.gameObject).onClick += ForceVideoAdsToShow; //make sure ads are viewable so that rewarded ads worked

		ScriptedTable adsTable = adsSection.GenerateTable(2, UITable.Direction.Down, 20, 20, false, true);
		// Network-only buttons. Switching one on also shows the other as OFF, so at most one of
		// the two reads ON.
		chartBoostHack = adsTable.GenerateButton("Chartboost\nOnly: OFF", button_lightYellow);
		UIEventListener.Get(chartBoostHack.gameObject).onClick += ForceChartboostAdsToShow;
		appLovinHack = adsTable.GenerateButton("Applovin\nOnly: OFF", button_lightYellow);
		UIEventListener.Get(appLovinHack.gameObject).onClick += ForceApplovinAdsToShow;
		// No Ads Popup
		UIEventListener.Get(adsSection.GenerateButton("Show No Adds Popup", button_orange).gameObject).onClick += showNoAdsPopup;
		#endregion
		#region D.Log
		// dLogSection is kept in a field because updateSection compares against it and rebuilds
		// its controls.
		dLogSection = GenerateCollapsibleSection(section_pink, "D.Log");
		doControlsForDLogSection();
		#endregion
		#region Social
		// The Social section is created with no controls.
		ScriptedCollapsibleSection socialSection = GenerateCollapsibleSection(section_lightYellow, "Social");
		#endregion


	}

	/// <summary>
	/// Builds the D.Log controls into dLogSection. generate() calls it once, and updateSection
	/// calls it again after each add or remove, so the listed entries always come from the current
	/// D.typeList.
	/// </summary>
	void doControlsForDLogSection()
	{
		ScriptedTable filtersTable = dLogSection.GenerateTable(1, UITable.Direction.Down, 20, 20, false, true);
		// Only an empty value is replaced. Nothing in this class writes the field's text back into
		// dLogTextFieldValue.
		dLogTextFieldValue = (dLogTextFieldValue == string.Empty) ? "Write your filter here" : dLogTextFieldValue;
		dLogTextField = filtersTable.GenerateTextField(dLogTextFieldValue, 0, 0);
		ScriptedButton addFilterButton = filtersTable.GenerateButton("Add Filter", button_lightYellow);
		UIEventListener.Get(addFilterButton.gameObject).onClick += AddDLogFilter;
		ScriptedButton removeFilterButton = filtersTable.GenerateButton("Remove Filter", button_lightYellow);
		UIEventListener.Get(removeFilterButton.gameObject).onClick += RemoveDLogFilter;
		filtersTable.GenerateSpace(10, 10);
		filtersTable.GenerateLabel("D.Log Existing Filters:", 275);	

		// One label per D.typeList entry, in array order, so a duplicated entry is listed twice.
		for (int i = 0, max = D.typeList.Length; i < max; i++)
		{
			filtersTable.GenerateLabel(D.typeList[i], 275);	
		}	
	}

	public void showNoAdsPopup(GameObject sender)
	{
		// Enables the NoAdsPopup through ConnectionlessPopupManager with the NoAdsPopup bonus type
		// and true.
		ConnectionlessPopupManager.EnableWindow<NoAdsPopup>(SocialBonusType.NoAdsPopup, true);
	}

	public void AddDLogFilter(GameObject sender)
	{
		// Copies D.typeList into a list, appends the text field's current label text, and writes
		// back a new array. Adding the same text twice leaves two equal entries. The section is
		// then rebuilt so the listed entries match the array.
		var filters = new List<string>(D.typeList);
		filters.Add(dLogTextField.Label.text);
		D.typeList = filters.ToArray();
		updateSection(dLogSection);
	}

	public void RemoveDLogFilter(GameObject sender)
	{
		// List.Remove drops only the first entry equal to the field text. When nothing matches,
		// the array is written back with the same contents, and the section is still rebuilt.
		var filters = new List<string>(D.typeList);
		filters.Remove(dLogTextField.Label.text);
		D.typeList = filters.ToArray();
		updateSection(dLogSection);
	}

	public void updateSection(ScriptedCollapsibleSection section)
	{
		// Reads the first child's local position before ClearContent removes it, and restores it
		// on the first new child afterwards. GetChild(0) needs the table to have a child both
		// before clearing and after rebuilding. Only dLogSection is refilled; any other section
		// passed here is left empty.
		Vector3 localPos = section.CollapsableSection.contentsTable.transform.GetChild(0).localPosition;
		section.CollapsableSection.ClearContent();
		if(section == dLogSection)
			doControlsForDLogSection();
		section.CollapsableSection.contentsTable.transform.GetChild(0).localPosition = localPos;
		section.CollapsableSection.contentsTable.repositionNow = true;
	}

	#region General Section
	public void ShowLevelSelector(GameObject sender)
	{
		// Both calls read the selector's state before it changes, so the camera and the selector
		// end in the same new state. This line must stay first. The tweak panel is hidden so the
		// selector is not covered.
		NGUITools.SetActive(levelCamera.gameObject, !levelSelector.gameObject.activeInHierarchy);
		NGUITools.SetActive(levelSelector.gameObject, !levelSelector.gameObject.activeInHierarchy);
		ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
	}

	private void ShowLanguageSelector(GameObject sender)
	{
		// Toggles the language selector and hides the tweak panel so the selector can be seen.
		NGUITools.SetActive(languageSelector.gameObject, !languageSelector.gameObject.activeInHierarchy);
		ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
	}

	void onDestroyThisPanel(GameObject sender)
	{
		Destroy(ScriptedDebugPanel.Instance.gameObject);
	}

	void onDestroyThisPanelForever(GameObject sender)
	{
		// The don't-show flag is set before the instantiator and the panel are destroyed.
		ScriptedDebugPanelInstantiator.SetDontShow(true);

		GameObject inst = FindObjectOfType<ScriptedDebugPanelInstantiator>().gameObject;
		Destroy(inst);

		Destroy(ScriptedDebugPanel.Instance.gameObject);
	}
	void onShowPauseButton(GameObject sender)
	{
		// Shows or hides the pause button, depending on its current activeSelf.
		NGUITools.SetActive(pauseButton, !pauseButton.activeSelf);
	}
	void BloatMemory(GameObject sender)
	{
		// Starts an allocation coroutine and toggles the memory panel. If the memory panel is
		// already visible, the press hides it.
		StartCoroutine(BloatTheMemory());
		OnToggleMemoryUse(null);
	}
	IEnumerator BloatTheMemory()
	{
		while(true)
		{
			// Adds a 512x512 ARGB32 texture every half second of scaled time. Each one is 512 *
			// 512 * 4 = 1,048,576 bytes, so the loop allocates about 2 MiB per second at time
			// scale 1. The loop never exits, and each extra press starts another coroutine, so two
			// presses double the rate.
			wastedMemory.Add(new Texture2D(512, 512, TextureFormat.ARGB32, false));
			yield return new WaitForSeconds(.5f);
		}
	}
	#endregion
	#region Player Section
	private void OnResetPlayerButtonClicked(GameObject sender)
	{
		// Order: reset local player data, reset social data if that manager is available, ask this
		// GameObject's components to reset their window position, then start the quit countdown.
		DebugGame.ResetPlayer();

		if (FD.Instance.IsAvailable<SocialManager>())
		{
			SocialManager.Instance.ResetPlayer();
		}

		// SendMessage with default options logs an error when no component on this GameObject has
		// a ResetWindowPosition method.
		SendMessage("ResetWindowPosition");
		StartCoroutine(ExitApp());
	}

	private void doExitApp(GameObject sender)
	{
		StartCoroutine(ExitApp());
	}

	private IEnumerator ExitApp()
	{
		// "close" the app
		NGUITools.SetActive(exitingAppWindow, true);
		// Shows "3", "2" and "1", each followed by one second of WaitForSeconds, then "0" and
		// Application.Quit. WaitForSeconds runs on scaled time, so at Time.timeScale 0.25 each
		// step lasts 4 real seconds.
		exitingAppLabel.text = "Exiting App in... 3";
		yield return new WaitForSeconds(1);

		exitingAppLabel.text = "Exiting App in... 2";
		yield return new WaitForSeconds(1);

		exitingAppLabel.text = "Exiting App in... 1";
		yield return new WaitForSeconds(1);

		exitingAppLabel.text = "Exiting App in... 0";
		Application.Quit();
	}

	private void OnResetVipLevelButtonClicked(GameObject sender)
	{
		// Zeroes VIP points, saves, refreshes the store tabs, and posts UpdatePlayerStats so this
		// panel's VIP label follows. Machine buttons are rechecked only when that manager exists.
		App.Player.VipPonts = 0;
		App.Player.SaveState();

		StoreViewUI.GetInstance().RefreshTabs();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}
	#endregion
	#region Level
	private void OnLevelDownPercentButtonClicked(GameObject sender)
	{
		if (App.Player.level > 1)
		{
			// Integer arithmetic truncates. Level 54 becomes 54 * 3 / 4 = 40, and level 2 becomes
			// 6 / 4 = 1. The guard leaves level 1 unchanged.
			SetPlayerLevel(App.Player.level * 3 / 4);
		}
	}

	private void OnLevelDownButtonClicked(GameObject sender)
	{
		if (App.Player.level > 1)
		{
			SetPlayerLevel(App.Player.level - 1);
		}

		// This recheck runs even when the guard left the level unchanged.
		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void OnLevelUpButtonClicked(GameObject sender)
	{
		// No upper limit is applied. Unlike the +25 and +100 buttons, this one also rechecks
		// machine button states after updating the map.
		SetPlayerLevel(App.Player.level + 1);
		
		// updates the current map in use, if any
		if (null != MapHandler.Instance) MapHandler.Instance.HandleHackedLevelUp();

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void OnLevelUpBigButtonClicked(GameObject sender)
	{
		// Adds 25 levels; the +100 button below adds 100. Both notify the current map, if any, and
		// skip the machine button recheck.
		SetPlayerLevel(App.Player.level + 25);
		
		// updates the current map in use, if any
		if (null != MapHandler.Instance) MapHandler.Instance.HandleHackedLevelUp();
	}

	private void OnLevelUpHugeButtonClicked(GameObject sender)
	{
		SetPlayerLevel(App.Player.level + 100);
		
		// updates the current map in use, if any
		if (null != MapHandler.Instance) MapHandler.Instance.HandleHackedLevelUp();
	}

	private void SetPlayerLevel(int level)
	{
		// Writes the level and saves, pushes it to Economy, refreshes this panel's labels and the
		// score display, refreshes BonusPerk, then posts OnLevelUp. That notification is posted
		// for level decreases too.
		App.Player.level = level;
		App.Player.SaveState();
		Economy.setLevel(App.Player.level);
		UpdatePlayerStats();

		PlayerScore.Instance.UpdatePlayerLevelText();
		BonusPerk.Refresh();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelUp");
	}
	#endregion
	#region Credits
	private void OnMinus50PercentButtonClicked(GameObject sender)
	{
		// Halves credits and rounds down to a multiple of betBaseMult. With 1,005 credits and a
		// betBaseMult of 10: 1,005 / 2 / 10 = 50.25, truncated to 50, which gives 500.
		decimal newCreditsValue = Math.Truncate(App.Player.credits / 2 / MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult) * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult;
		PlayerScore.Instance.SetCredits((newCreditsValue));

		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	private void OnPlus50PercentButtonClicked(GameObject sender)
	{
		// Same rounding on 1.5 times the credits. With 1,005 credits and a betBaseMult of 10:
		// 1,507.5 / 10 = 150.75, truncated to 150, which gives 1,500.
		decimal newCreditsValue = Math.Truncate(App.Player.credits * 1.5m / MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult) * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.betBaseMult;
		PlayerScore.Instance.SetCredits((newCreditsValue));

		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	private void OnSetInitCreditsButtonClicked(GameObject sender)
	{
		// Sets credits to Economy.initialCredits, converted to decimal, then saves and posts the
		// stats refresh.
		PlayerScore.Instance.SetCredits((decimal)Economy.initialCredits);

		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	private void OnIncCurrentBetCreditsButtonClicked(GameObject sender)
	{
		// Adds one currentPlayPrice. The +10 bet handler below adds ten times that amount.
		PlayerScore.Instance.SetCredits(App.Player.credits + MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice);
		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	private void OnIncCurrentBetX10CreditsButtonClicked(GameObject sender)
	{
		PlayerScore.Instance.SetCredits(App.Player.credits + (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice * 10));
		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	private void OnDecCurrentBetCreditsButtonClicked(GameObject sender)
	{
		// Clamped at zero: 30 credits with a 50 play price gives 0, not -20.
		PlayerScore.Instance.SetCredits(Math.Max(App.Player.credits - MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice, 0));
		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	#endregion
	#region RNG God/Boost
	private void OnSetReturningUserButtonClicked(GameObject sender)
	{
		// Sets lastLoad and the player_last_login pref to 8 days ago. The pref uses
		// DateTime.ToString, so its format follows the current culture. The span passed to
		// setReturningUser comes from a second UtcNow read, so it is slightly over 8 days.
		DateTime lastLoginDate = DateTime.UtcNow.AddDays(-8);

		App.Player.lastLoad = lastLoginDate;
		PlayerPrefs.SetString("player_last_login", lastLoginDate.ToString());

		// fake it setting membership date:
		SlotsRNGGod.setReturningUser(DateTime.UtcNow - lastLoginDate);
	}

	private void OnSetEarlySessionButtonClicked(GameObject sender)
	{
		// Stores a session start five hours ago in player_last_session, then has SlotsRNGGod
		// re-evaluate the session.
		DateTime lastSessionDate = DateTime.UtcNow.AddHours(-5);
		PlayerPrefs.SetString("player_last_session", lastSessionDate.ToString());

		// fake it setting membership date:
		SlotsRNGGod.setPlayerSession();
	}

	private void OnSetMiniBoostButtonClicked(GameObject sender)
	{
		// Sets the counter that the Player Info HUD shows as "mini boosted spins" to 50.
		SlotsRNGGod.fifthBoostedSpins = 50;
	}

	private void OnBonusWheelJackpotClicked(GameObject sender)
	{
		SlotsRNGGod.engagementWheelJackpot = true;
		ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
	}

	private void ResetQueensFavor(GameObject sender)
	{
		// These three buttons exist only when QueensFavorManager.Instance was non-null at build
		// time, and they call it without checking again.
		QueensFavorManager.Instance.ResetFavor();
		Debug.Log("Reseting queen's Favor");
	}

	private void QueensAddWin(GameObject sender)
	{
		QueensFavorManager.Instance.Gain50PercentProgress();
	}

	private void QueensSubtractSpin(GameObject sender)
	{
		QueensFavorManager.Instance.Charge75PercentSpins();
	}
	#endregion
	#region Event Logging
	private void LogAmplitudeEvents(GameObject sender)
	{
		// this request went to PlayerPrefs to see which knobs were synced
		Debug.Log("AMPLITUDE KNOBS: " + PlayerPrefs.GetString("amplitude", "none exist"));
	}
	#endregion
	#region Push Notifs
	private void ForceAllPushNotifs(GameObject sender)
	{
		// bonus credits:
		var bonusCreditsData = new Dictionary<string, object>();
		// Each notification carries a notification_type string in its data dictionary. The second
		// notification also passes localized text looked up from the NM2_DAILY_4 key.
		bonusCreditsData.Add("notification_type", "1");
		pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(1), null, bonusCreditsData);

		// VIP friday!
		var friData = new Dictionary<string, object>();
		friData.Add("notification_type", "4");
		pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.VIP_FRIDAY, DateTime.UtcNow.AddSeconds(2), null, Localization.Localize("NM2_DAILY_4"), friData);
		

		// fb send bonus
		ScheduleNotificationManager.ScheduleHackedNotifications();

		// Machine offer
		ScheduleNotificationManager.ScheduleHackedMachinNotifications();
	}
	#endregion
	#region RNG God Hacks
	private void OnAddEngagementDayButtonClicked(GameObject sender)
	{
		// This handler and the lucky day, app version and long session handlers below each forward
		// to one SlotsRNGGod debug method. Their effects appear in the Player Info HUD on its next
		// refresh.
		SlotsRNGGod.debugAddDayForEngagement();
	}

	private void OnSpeedUpTourneysButtonClicked(GameObject sender)
	{
		if (MonoSingleton<BYOCTournamentManager>.Instance == null)
		{
			return;
		}

		MonoSingleton<BYOCTournamentManager>.Instance.debugSpeedUpTourneys();
	}

	private void OnTryNextLuckyDayButtonClicked(GameObject sender)
	{
		SlotsRNGGod.debugTryNextLuckyDay();
	}

	private void OnMakeLuckyDayButtonClicked(GameObject sender)
	{
		SlotsRNGGod.debugMakeLuckyDay();
	}

	private void OnSetNewAppVersionButtonClicked(GameObject sender)
	{
		SlotsRNGGod.debugSetNewAppVersion();
	}

	private void OnLongSessButtonClicked(GameObject sender)
	{
		SlotsRNGGod.debugLongSessShortTimer();
	}

	private void OnLongSessEnButtonClicked(GameObject sender)
	{
		SlotsRNGGod.debugLongSessEnable();
	}
	#endregion
	#region Update
	private void Update()
	{
		// tick is compared before it is incremented. With targTickCount at 30 the body runs on the
		// frames where tick was 0, 30, 60 and so on, and returns early on all others. Each HUD
		// block below runs only while its HUD exists and is enabled.
		if (tick++ % targTickCount != 0)
		{
			return;
		}

		if (playerInfoDynamicHUD && playerInfoDynamicHUD.enabled)
		{
			// Only the largest nonzero unit is shown. For example, 2 days 3 hours gives "2 days
			// ago", 5 hours 12 minutes gives "5 hours ago", and anything under a minute shows
			// seconds.
			TimeSpan sinceLastLoad = DateTime.UtcNow - App.Player.lastLoad;
			string lastLoadText = string.Empty;
			if (sinceLastLoad.Days > 0)
			{
				lastLoadText = sinceLastLoad.Days + " days ago\n";
			}
			else if (sinceLastLoad.Hours > 0)
			{
				lastLoadText += sinceLastLoad.Hours + " hours ago\n";
			}
			else if (sinceLastLoad.Minutes > 0)
			{
				lastLoadText += sinceLastLoad.Minutes + " minutes ago\n";
			}
			else
			{
				lastLoadText += sinceLastLoad.Seconds + " seconds ago\n";
			}
			playerInfoDynamicHUD.UpdateInfo("last load", lastLoadText, true);
			playerInfoDynamicHUD.UpdateInfo("in FTUX", SlotsRNGGod.isInFTUX ? "yes" : "no", true);
			// Reads "yes" only when the player is out of FTUX and the dropoff flag is set at the
			// same time.
			playerInfoDynamicHUD.UpdateInfo("in FTUX dropoff", (!SlotsRNGGod.isInFTUX && SlotsRNGGod.isInFTUXDropoff) ? "yes" : "no", true);
			// Boosted spins and lucky spins are summed into one figure.
			playerInfoDynamicHUD.UpdateInfo("RNG boosted spins", (SlotsRNGGod.boostedSpins + SlotsRNGGod.luckySpins).ToString(), true);
			playerInfoDynamicHUD.UpdateInfo("mini boosted spins", SlotsRNGGod.fifthBoostedSpins.ToString(), true);
			playerInfoDynamicHUD.UpdateInfo("early session spins", SlotsRNGGod.earlySessionSpins.ToString(), true);
			playerInfoDynamicHUD.UpdateInfo("next bonus wheel boosted", SlotsRNGGod.returningUserBonusWheelBoost ? "yes\n" : "no\n", true);
			// Shows half of engagementRating over a fixed 60.
			playerInfoDynamicHUD.UpdateInfo("engagement spins", SlotsRNGGod.engagementRating / 2 + "/60", true);
			playerInfoDynamicHUD.UpdateInfo("engagement incentive day", SlotsRNGGod.incentiveDay.ToString(), true);
			playerInfoDynamicHUD.UpdateInfo(" extra FTUX spins", SlotsRNGGod.extraFTUXSpins + "\n", true);

			string luckyDayText = SlotsRNGGod.isLuckyDay ? "yes" : "no";
			// The last roll is read back with DateTime.TryParse. A missing or unreadable value
			// leaves plain "yes" or "no". The countdown is last roll plus one day minus now,
			// printed without zero padding (for example 3:7:9). Once that day has passed, the
			// parts are negative.
			string lastRoll = PlayerPrefs.GetString("lucky_day_last_roll", null);
			DateTime lastRollDate;
			if (lastRoll != null && DateTime.TryParse(lastRoll, out lastRollDate))
			{
				TimeSpan nextTry = lastRollDate.AddDays(1) - DateTime.UtcNow;
				luckyDayText += " (next try " + nextTry.Hours + ":" + nextTry.Minutes + ":" + nextTry.Seconds + ")";
			}
			playerInfoDynamicHUD.UpdateInfo("lucky day", luckyDayText, true);
			// With no stored value, the default of 16 shows "1/16".
			playerInfoDynamicHUD.UpdateInfo("lucky day chances", "1/" + PlayerPrefs.GetInt("lucky_day_chance", 16), true);
			playerInfoDynamicHUD.UpdateInfo("lucky day purchase made", (PlayerPrefs.GetInt("lucky_day_purchaser", 0) > 0) ? "yes\n" : "no\n", true);
			playerInfoDynamicHUD.UpdateInfo("device id", App.Player.uuid, true);
			playerInfoDynamicHUD.UpdateInfo("last/curr app ver", SlotsRNGGod.lastAppVersion + " / " + PlayerPrefs.GetString("last_app_version", string.Empty), true);
			playerInfoDynamicHUD.UpdateInfo("long session enable", SlotsRNGGod.longSessionEnable ? "yes" : "no", true);
			playerInfoDynamicHUD.UpdateInfo("long session timer", SlotsRNGGod.longSessionTimerStr(), true);
			// Streak length is the whole-day gap between loginStreakStart and loginStreakNext,
			// rounded. The current day is the days since the start plus one, rounded to five
			// decimals, so 1.5 days in shows 2.5.
			playerInfoDynamicHUD.UpdateInfo("login streak (days)", Math.Round(ChallengeTracker.Instance.loginStreakNext.Subtract(ChallengeTracker.Instance.loginStreakStart).TotalDays).ToString(), true);
			playerInfoDynamicHUD.UpdateInfo("curr login day", Math.Round(DateTime.UtcNow.Subtract(ChallengeTracker.Instance.loginStreakStart).TotalDays + 1, 5).ToString(), true);
			playerInfoDynamicHUD.UpdateInfo("HACKER?", App.Player.IsHacker.ToString(), true);
			playerInfoDynamicHUD.UpdateInfo("Why am I a HACKER?", App.Player.HackerType, true);
		}

		if (addedCreditsTrackingHUD && addedCreditsTrackingHUD.isActiveAndEnabled)
		{
			// Copies the trace to an array and joins it with a newline after every entry. The
			// result replaces the single "nfo" entry's text.
			string[] creditGains = App.Player.DebugTracedCreditGains.ToArray();
			string creditGainsText = string.Empty;
			for (int i = 0; i < creditGains.Length; i++)
			{
				creditGainsText += creditGains[i] + "\n";
			}
			addedCreditsTrackingHUD.UpdateInfo("nfo", creditGainsText, false);
		}

		// The club trace is read only when a ClubManager instance exists, in addition to the HUD
		// being active.
		if (clubPointsTrackingHUD && clubPointsTrackingHUD.isActiveAndEnabled && MonoSingletonSelfGenerating<ClubManager>.Instance != null)
		{
			string[] clubPoints = MonoSingletonSelfGenerating<ClubManager>.Instance.DebugTraceClubPoints.ToArray();
			string clubPointsText = string.Empty;
			for (int i = 0; i < clubPoints.Length; i++)
			{
				clubPointsText += clubPoints[i] + "\n";
			}
			clubPointsTrackingHUD.UpdateInfo("nfo", clubPointsText, false);
		}

		if (blazingFactoryHUD && blazingFactoryHUD.isActiveAndEnabled)
		{
			// Once this HUD is active, the refresh rate goes up to every 10th frame and stays
			// there.
			targTickCount = 10;
			BlazingFactorySlotMachine blazMach = (BlazingFactorySlotMachine)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;

			// arrow keys move the selection
			if (Input.GetKey(KeyCode.UpArrow)) blazSelectY--;
			if (Input.GetKey(KeyCode.DownArrow)) blazSelectY++;
			if (Input.GetKey(KeyCode.LeftArrow)) blazSelectX--;
			if (Input.GetKey(KeyCode.RightArrow)) blazSelectX++;

			// Held arrow keys move one step per refresh. Wrapping adds the count once and then
			// takes the remainder: with 4 symbols, Y = -1 becomes 3 and Y = 4 becomes 0. A single
			// addition is enough because one refresh moves at most one step.
			if (blazSelectY < 0) blazSelectY += blazMach.blazingSymbols.Count;
			blazSelectY = blazSelectY % blazMach.blazingSymbols.Count;
			if (blazSelectX < 0) blazSelectX += blazMach.numberOfReels;
			blazSelectX = blazSelectX % blazMach.numberOfReels;

			int row = 0;
			foreach (BlazingSymbol blazSym in blazMach.blazingSymbols.Values)
			{
				string counts = string.Empty;
				for (int reel = 0; reel < blazMach.numberOfReels; reel++)
				{
					// Only the selected cell reacts to a held plus or minus key. Each refresh
					// changes that symbol's count on that reel by one and flags a regeneration.
					bool selected = reel == blazSelectX && row == blazSelectY;
					if (selected && (Input.GetKey(KeyCode.KeypadPlus) || Input.GetKey(KeyCode.Equals) || Input.GetKey(KeyCode.Plus)))
					{
						regen = true;
						blazMach.blazingReels[reel].inc(blazSym);
					}
					if (selected && (Input.GetKey(KeyCode.KeypadMinus) || Input.GetKey(KeyCode.Minus)))
					{
						regen = true;
						blazMach.blazingReels[reel].dec(blazSym);
					}
					// Each cell gets a wide pad, and the selected count is bracketed. For example,
					// a selected 3 shows "[3]" and the others show " 3 ".
					counts += "          " + (selected ? "[" : " ") + blazMach.blazingReels[reel].count(blazSym) + (selected ? "]" : " ");
				}
				blazingFactoryHUD.UpdateInfo(blazSym.symbol, counts, true);
				row++;
			}

			// Regeneration and the RTP pass run only after a count change or on the first pass.
			// The summary rows are then rewritten: hitrate shows the hit percentage and, in
			// brackets, how many cycles there are per hit.
			if (regen)
			{
				regen = false;
				blazMach.regenerateReels();
				blazMach.CalcAndPrintRTP(false);
				blazingFactoryHUD.UpdateInfo("cycle", blazMach.totalCycle.ToString(), true);
				blazingFactoryHUD.UpdateInfo("hits", blazMach.totalHitCycle.ToString(), true);
				blazingFactoryHUD.UpdateInfo("hitrate", blazMach.perc(blazMach.totalHitCycle, blazMach.totalCycle) + " (every " + blazMach.div(blazMach.totalCycle, blazMach.totalHitCycle) + ")", true);
				blazingFactoryHUD.UpdateInfo("total pay", blazMach.totalRTP.ToString(), true);
				blazingFactoryHUD.UpdateInfo("RTP", blazMach.perc(blazMach.totalRTP, blazMach.totalCycle), true);
			}
		}

		if (lastSpinHUD && lastSpinHUD.enabled)
		{
			// Copies the engine's stored last-spin figures and the machine's breakdown text, using
			// the same padded keys the HUD was built with.
			SlotsEngine engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
			lastSpinHUD.UpdateInfo("Start Balance", engine.debugStartBalance, true);
			lastSpinHUD.UpdateInfo("Spin Cost       ", engine.debugSpinCost, true);
			lastSpinHUD.UpdateInfo("Bet Level       ", engine.debugBetLevel, true);
			lastSpinHUD.UpdateInfo("Total Payout ", engine.debugTotalPayout, true);
			lastSpinHUD.UpdateInfo("End Balance  ", engine.debugEndBalance, true);
			lastSpinHUD.UpdateInfo("---- Breakdown ----", engine.machine.debugBreakdown, true);
		}
	}
	#endregion
	#region Daily Goals
	private void OnDailyGoalNewDayButtonClicked(GameObject sender)
	{
		// Clears the window queue, jumps the goals to a new day, then reopens the daily goals
		// popup so the new goals are visible.
		OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
		DailyGoalsManager.Instance.QAHACKNewDay();
		ConnectionlessPopupManager.EnableWindow<DailyGoalsPopup>(SocialBonusType.WinPopupVisitDailyGoals, true);
	}

	private void OnDailyGoalNextButtonClicked(GameObject sender)
	{
		OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
		// The two Next Goals buttons differ only in the flag passed to QAHACKNextGoals: false
		// here, true for the email variant below.
		DailyGoalsManager.Instance.QAHACKNextGoals(false);
		ConnectionlessPopupManager.EnableWindow<DailyGoalsPopup>(SocialBonusType.WinPopupVisitDailyGoals, true);
	}

	private void OnDailyGoalNextWithEmailButtonClicked(GameObject sender)
	{
		OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
		DailyGoalsManager.Instance.QAHACKNextGoals(true);
		ConnectionlessPopupManager.EnableWindow<DailyGoalsPopup>(SocialBonusType.WinPopupVisitDailyGoals, true);
	}


	private void OnCompleteATierButtonClicked(GameObject sender)
	{
		OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
		DailyGoalsManager.Instance.QAHACKCompleteATier();
	}

	private void OnCompleteAGoalButtonClicked(GameObject sender)
	{
		OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
		DailyGoalsManager.Instance.QAHACKCompleteARandomGoal();
	}

	private void OnDailyGoalAlmostNewDayButtonClicked(GameObject sender)
	{
		// The only daily goal hack that leaves the window queue and the current window alone.
		DailyGoalsManager.Instance.QAHACKAlmostNewDay();
	}
	#endregion
	#region Login Streak
	private void OnLoginStreakAdvanceDayButtonClicked(GameObject sender)
	{
		// Advances the login streak day; the Do Login button below reports a returning player to
		// ChallengeTracker.
		ChallengeTracker.Instance.debugLoginDayAdvance();
	}

	private void OnLoginStreakDoLoginButtonClicked(GameObject sender)
	{
		ChallengeTracker.Instance.PlayerReturned();
	}
	#endregion
	#region Ach Levels
	private void OnFinishAchLevButtonClicked(GameObject sender)
	{
		AchievementLevelingManager.CompleteLevel();
	}
	#endregion


	#region Main Menu Section
	public void SimulateStartupPopups(GameObject sender)
	{
		// Asks each startup manager to simulate its start, passing true to each, so the startup
		// popups can run again.
		LoginManager.SimulateStart(true);
		DeeplinkDelegate.SimulateStart(true);
		SaleWindowManager.SimulateStart(true);
		EventsController.SimulateStart(true);
	}
	public void ShowButtonLevelLoaderDebuggers(GameObject sender)
	{
		Debug.Log("Button Level Loaders no longer exist!");
	}
	public void ResetMachineLevels(GameObject sender)
	{
		// The as-cast yields null when the lookup returns nothing or an object of another type. In
		// that case the press does nothing.
		MachineLeveling leveling = InstantiatorManager.GetInstanceOfType("MachineLeveling", false) as MachineLeveling;
		if (leveling != null)
		{
			leveling.resetAllMachines();
		}
	}

	public void DebugBackend(GameObject sender)
	{
		Debug.Log("Debug Backend (SlotsApp)");
		// Reuses a DebugBackend found anywhere in the scene, or adds one to this GameObject, then
		// sets activate on it.
		DebugBackend components = GameObject.FindObjectOfType(typeof(DebugBackend)) as DebugBackend;
		if(components == null)
		{
			components = gameObject.AddComponent<DebugBackend>();
		}
		if(components != null)
		{	
			// Set to active
			components.activate = true;
		}
	}

	private void DebugEvents(GameObject sender)
	{
		Debug.Log("Debug Events");

		// Reuses an AuditTracker from the scene or creates one on a new GameObject, then sets
		// activate on it.
		AuditTracker components = GameObject.FindObjectOfType(typeof(AuditTracker)) as AuditTracker;
		if (components == null)
		{
			GameObject newGameObject = new GameObject();
			newGameObject.AddComponent<AuditTracker>();
			components = newGameObject.GetComponent<AuditTracker>();
		}
		if (components != null)
		{
			// Set to active
			components.activate = true;
		}

	}
	
	public void ThirtySecLeftBonusCollect(GameObject sender)
	{
		BonusWheelManager.Instance.HackResetTimeToShortTimeRemaining();
	}

	public void ResetBonusCollect(GameObject sender)
	{
		Debug.Log("Reseting bonus collect (last_daily_credits)");

		// Returns with an error log when there is no player, before touching any bonus manager.
		if (App.Player == null)
		{
			Debug.LogError("App.Player is null");
			return;
		}

		BonusWheelManager.HardReset();
		BonusCollect.HardReset();
		MoreGamesBonusManager.HardReset();
		LoginManager.TryShowLogin();
	}
	#endregion
	#region VIP Perk Section
	private void ResetLTPerks(GameObject sender)
	{
		// Each of the three LT reset handlers returns early without a TimedSalesHandler. Otherwise
		// it clears its group of offers and rechecks machine buttons.
		if (DefaultHandler<TimedSalesHandler>.Instance == null) return;

		DefaultHandler<TimedSalesHandler>.Instance.QAHACK_resetAllLTO();

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void ResetVIPLTPerks(GameObject sender)
	{
		if (DefaultHandler<TimedSalesHandler>.Instance == null) return;

		DefaultHandler<TimedSalesHandler>.Instance.QAHACK_resetVIPLTO();

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void ResetNORMALLTPerks(GameObject sender)
	{
		if (DefaultHandler<TimedSalesHandler>.Instance == null) return;

		DefaultHandler<TimedSalesHandler>.Instance.QAHACK_resetNORMALLTO();

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	public void ToggleScratcherIteration(bool scratcherIterationToggle)
	{
		// Copies the checkbox state straight into the static ScratchCardHandler.toggleIter.
		ScratchCardHandler.toggleIter = scratcherIterationToggle;
	}

	public void ToggleDoubleUpWinHack(bool state)
	{
		Game.DubZilch.cheat = state;
	}
	#endregion


	#region VIP Perk Section
	private void TimeScaleSliderChange(GameObject sender)
	{
		// Maps the sender to a preset and sets both the label text and Time.timeScale. An unknown
		// sender changes nothing. The scale also stretches every WaitForSeconds delay used in this
		// class.
		if (sender == timePlusQuarter.gameObject) 
		{ 
			timeScaleValue.Label.text = ".25"; 
			Time.timeScale = .25f;
		}
		else if (sender == timePlusHalf.gameObject) 
		{ 
			timeScaleValue.Label.text = ".5"; 
			Time.timeScale = .5f;
		}
		else if (sender == timePluseThreeQuarter.gameObject) 
		{ 
			timeScaleValue.Label.text = ".75"; 
			Time.timeScale = .75f;
		}
		else if (sender == timeOne.gameObject) 
		{ 
			timeScaleValue.Label.text = "1"; 
			Time.timeScale = 1f;
		}
		else if (sender == timePlusOneAndHalf.gameObject) 
		{ 
			timeScaleValue.Label.text = "1.5"; 
			Time.timeScale = 1.5f;
		}
		else if (sender == timePlusTwo.gameObject) 
		{ 
			timeScaleValue.Label.text = "2"; 
			Time.timeScale = 2f;
		}
	}

	private void ThreeMinutesSales(GameObject sender)
	{
		if (DefaultHandler<SalesHandler>.Instance != null)
		{
			// Sets hackedTime, resets the sales handler, and then reports the current sale as
			// expired to SaleWindowManager.
			DefaultHandler<SalesHandler>.Instance.hackedTime = true;
			DefaultHandler<SalesHandler>.Instance.Reset();
			MonoSingleton<SaleWindowManager>.Instance.SaleExpired();
		}
	}

	private void ProgressSale(GameObject sender)
	{
		if (DefaultHandler<SalesHandler>.Instance != null)
		{
			// Only the first press turns on hackedProgression and sets hackedSale to 0. Later
			// presses skip that setup and only reset the handler.
			if (DefaultHandler<SalesHandler>.Instance.hackedProgression == false)
			{
				DefaultHandler<SalesHandler>.Instance.hackedProgression = true;
				DefaultHandler<SalesHandler>.Instance.hackedSale = 0;
			}
			DefaultHandler<SalesHandler>.Instance.Reset();


			// close the no thanks from both here and the sub discount window which flickers if you spam the button
			SubscriptionWindow subscriptionWindow = ConnectionlessPopupManager.GetWindow<SubscriptionWindow>();
			// Hides an open subscription window before SaleExpired runs.
			if(subscriptionWindow.gameObject.activeSelf)
			{
				NGUITools.SetActive(subscriptionWindow.gameObject, false);
			}
			MonoSingleton<SaleWindowManager>.Instance.SaleExpired();
		}
	}

	private void ResetSeasonalSale(GameObject sender)
	{
		// Returns early without a sales handler or a seasonal handler. Otherwise it hides all sale
		// windows first, resets the seasonal sale and then the handler, and finally recomputes
		// progression.
		if (DefaultHandler<SalesHandler>.Instance == null) return;
		if (DefaultHandler<SalesHandler>.Instance.seasonalHandler == null) return;

		MonoSingleton<SaleWindowManager>.Instance.HideAll(null);
		DefaultHandler<SalesHandler>.Instance.seasonalHandler.ResetSale();
		DefaultHandler<SalesHandler>.Instance.Reset();
		MonoSingleton<SaleWindowManager>.Instance.UpdateProgression();
	}

	private void Give5xJackpotLTO(GameObject sender)
	{
		// Each offer button grants its sale type directly, with the same 0 and 0.0f arguments.
		// These handlers are wired only when GameAllowsSale accepted the type in generate().
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale1_Jackpot, 0, 0.0f);
	}

	private void GiveHalfOffTourneyLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale2_Tournament, 0, 0.0f);
	}

	private void Give2ndChanceDubUpLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale3_DoubleUp, 0, 0.0f);
	}

	private void GiveRespinFreeSpinsLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale4_Respin, 0, 0.0f);
	}

	private void GiveUnlockMachinesLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale5_UnlockMachines, 0, 0.0f);
	}

	private void Give2xVIPPointsLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale6_VipFastTrack, 0, 0.0f);
	}

	private void Give2xJackpotChanceLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale7_2xChanceToWinJackpot, 0, 0.0f);
	}

	private void Give2xXPLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale8_2xXP, 0, 0.0f);
	}

	private void Give2xHousePrizeLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale9_2xQueensFavorWinning, 0, 0.0f);
	}

	private void Give2xTourneyPrizeLTO(GameObject sender)
	{
		DefaultHandler<TimedSalesHandler>.Instance.GrantSale(SaleType.TimedSale10_2xTournamentWinning, 0, 0.0f);
	}

	private void CollectSubscription(GameObject sender)
	{
		// Forces a subscription collection through the server on SubscriptionHandler.
		DefaultHandler<SubscriptionHandler>.Instance.ForceCollectWithServer();
	}

	private void PurchaseNoAds(GameObject sender)
	{
		// Starts a purchase of the product whose id the app configuration stores under the
		// noAdsUpgrade key.
		PurchaseProxy.Purchase(App.Configuration.appConfig.Key("noAdsUpgrade"));
	}

	private void PurchaseSecondJackpotWedge(GameObject sender)
	{
		// The purchase runs only while a BonusWheelManager instance exists.
		if (BonusWheelManager.Instance != null)
		{
			PurchaseProxy.Purchase(SpinWheelPurchaseHandler.SpecialPurchases()[3]["id"].ToString()); //index 3 is the total product id
		}
	}
	#endregion
	#region Blank Panel
	private void ResetMoreGamesClick(GameObject sender)
	{
		Debug.LogWarning("CS: RESET MORE GAMES");
		// Logs a warning, then hard resets the more-games bonus.
		MoreGamesBonusManager.HardReset();
	}
	#endregion


	#region HUD
	private void ShowAddedCreditsDebug(GameObject sender)
	{	
		// These three show handlers only activate their HUD. Update begins filling it on its next
		// run.
		NGUITools.SetActive(addedCreditsTrackingHUD.gameObject, true);
	}
	private void ShowClubPointsDebug(GameObject sender)
	{	
		NGUITools.SetActive(clubPointsTrackingHUD.gameObject, true);
	}

	private void ShowVipDebug(GameObject sender)
	{
		NGUITools.SetActive(vipFridayDynamicHUD.gameObject, true);
	}
	#endregion

	private void ShowVIPRecognitionFriday(GameObject sender)
	{
		if (MonoSingleton<VipFridayGift>.Instance != null)
		{
			MonoSingleton<VipFridayGift>.Instance.QAHACK_CollectVipFridaGift();
		}
	}

	private void OnShowClubReport(GameObject go)
	{
		// Enables the club daily report window through ConnectionlessPopupManager.
		ConnectionlessPopupManager.EnableWindow<UIClubsDailyReport>(SocialBonusType.DailyReport, true);
	}

	private void BonusWheelManagerSTFU(GameObject sender)
	{
		NGUITools.SetActive(BonusWheelManager.Instance.gameObject, !BonusWheelManager.Instance.gameObject.activeSelf);
	}

	private void deleteTemporaryUnlockedMachineDates(GameObject sender)
	{
		PlayerPrefs.SetString("PREFS_machineNameToTemporaryTestTime_Key", string.Empty);
		PlayerPrefs.Save();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnDataReady");
		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void deleteBigWinData(GameObject sender)
	{
		PlayerPrefs.SetString("PREFS_BigWinCollectionsData_KEY", string.Empty);
		PlayerPrefs.Save();
		BigWinCollectionsManager.reloadData();
	}

	private void RefreshVipPerk(GameObject sender)
	{
		// Refreshes the complimentary VIP perks on the window that ConnectionlessPopupManager
		// returns.
		ConnectionlessPopupManager.GetWindow<VIPComplimentaryPerkWindow>().HackRefreshPerks();
	}

	#region Toggles for debug panels
	private void OnToggleReelsManager(GameObject sender)
	{
		// Flips the ReelsManager debug display flag on each press.
		MonoSingleton<ReelsManager>.Instance.debugReelDisplay = !MonoSingleton<ReelsManager>.Instance.debugReelDisplay;
	}

	private void OnToggleFPS(GameObject sender)
	{
		// Flips the FPS panel, then stores its resulting state in the static flag that
		// GetRememberedSettings reads. The memory toggle below works the same way.
		NGUITools.SetActive(debugFPSPanel.gameObject, !debugFPSPanel.gameObject.activeInHierarchy);
		ScriptedDebugPanel.showFPSPanel = debugFPSPanel.gameObject.activeInHierarchy;
	}

	private void OnToggleMemoryUse(GameObject sender)
	{
		NGUITools.SetActive(debugMemoryPanel.gameObject, !debugMemoryPanel.gameObject.activeInHierarchy);
		ScriptedDebugPanel.showMemoryPanel = debugMemoryPanel.gameObject.activeInHierarchy;
	}
	#endregion

	private void OnClickSwitchToWhiteListedDevice(GameObject sender)
	{
		// Switches the allowed-device state, then has the panel update its whitelisted coloring.
		AllowedDevices.SwitchDevice();
		ScriptedDebugPanel.Instance.SetWhiteListedColor();
	}

	private void OnClickDebugInfoPanel(GameObject sender)
	{
		// Clears the info panel and runs its initial refresh before showing it. An unassigned
		// reference only logs an error.
		if (debugInfoPanel)
		{
			debugInfoPanel.Clear();
			debugInfoPanel.DebugInfoPanelInitialRefresh();
			NGUITools.SetActive(debugInfoPanel.gameObject, true);
		}
		else
		{
			Debug.LogError("Couldn't find debugInfoPanel. No cheats for you!");
		}
	}

	/// <summary>
	/// Debug Panel Button onClick event for the Social Tracker Info
	/// </summary>
	/// <param name="sender"></param>
	private void OnClickTrackersInfoPanel(GameObject sender)
	{
		// Builds one block per tracker provider from the observer manager's status map, showing
		// "Working correctly" for an empty status. The text goes into the Tracker HUD only when
		// debugInfoPanel is assigned.
		string trackersInfo = string.Empty;

		var analyticTracker = MonoSingletonSelfGenerating<PluginObserverManager>.Instance.Status(PluginObserverManager.ObserverType.Tracker);
		foreach (var providerName in analyticTracker.Keys)
		{
			trackersInfo += "\n" + providerName + ": " + ((!string.IsNullOrEmpty(analyticTracker[providerName])) ? analyticTracker[providerName] : "Working correctly") + "\n";
		}

		// Set HUD
		if (debugInfoPanel)
		{
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo("Trackers Status", "\n" + trackersInfo);
			NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
		}
	}

	private void OnClickNonBuyerScoreMinusTen(GameObject sender)
	{
		// HackEnabled is on only around the score change. The score is then logged, and the ad
		// networks report is redrawn so it shows the new value.
		AdsNonBuyerScore.Instance.HackEnabled = true;
		AdsNonBuyerScore.Instance.Score -= 10;
		AdsNonBuyerScore.Instance.HackEnabled = false;
		AdsNonBuyerScore.Instance.LogScore();

		OnClickAdNetworksInfoPanel(this.gameObject);
	}

	private void OnClickNonBuyerScorePlusTen(GameObject sender)
	{
		AdsNonBuyerScore.Instance.HackEnabled = true;
		AdsNonBuyerScore.Instance.Score += 10;
		AdsNonBuyerScore.Instance.HackEnabled = false;
		AdsNonBuyerScore.Instance.LogScore();

		OnClickAdNetworksInfoPanel(this.gameObject);
	}

	/// <summary>
	/// Debug Panel Button onClick event for the Ad Network Info
	/// </summary>
	/// <param name="sender"></param>
	private void OnClickAdNetworksInfoPanel(GameObject sender)
	{
		// Built like the tracker report, with the non-buyer score appended at the end.
		string adNetworksInfo = string.Empty;

		var adTracker = MonoSingletonSelfGenerating<PluginObserverManager>.Instance.Status(PluginObserverManager.ObserverType.AdNetwork);
		foreach (var providerName in adTracker.Keys)
		{
			adNetworksInfo += "\n" + providerName + ": " + ((!string.IsNullOrEmpty(adTracker[providerName])) ? adTracker[providerName] : "Working correctly") + "\n";
		}

		adNetworksInfo += "\n\nNon Buyer Score: " + AdsNonBuyerScore.Instance.Score;

		// Set HUD
		if (debugInfoPanel)
		{
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo("Ad Networks Status", "\n" + adNetworksInfo);
			NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
		}
	}

	/// <summary>
	/// Debug Panel Button onClick event for the Purchase Bridges Info
	/// </summary>
	/// <param name="sender"></param>
	private void OnClickPurchaseBridgeInfoPanel(GameObject sender)
	{
		// An empty status shows "N/A". Unlike the other two reports, entries here are not preceded
		// by a blank line.
		string purchaseBridgesInfo = string.Empty;

		var purchaseTracker = MonoSingletonSelfGenerating<PluginObserverManager>.Instance.Status(PluginObserverManager.ObserverType.PurchaseBridge);
		foreach (var providerName in purchaseTracker.Keys)
		{
			purchaseBridgesInfo += providerName + ": " + ((!string.IsNullOrEmpty(purchaseTracker[providerName])) ? purchaseTracker[providerName] : "N/A") + "\n";
		}

		// Set HUD
		if (debugInfoPanel)
		{
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo("Purchase Bridge Status", "\n\n" + purchaseBridgesInfo);
			NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
		}
	}

	/// <summary>
	/// Debug Panel Button onClick event for the Github Log
	/// </summary>
	/// <param name="sender"></param>
	private void OnClickGithubInfoPanel(GameObject sender)
	{
		string githubInfo = string.Empty;

		// Gets the log string from a static instance of an Android Java helper class through
		// Unity's Android bridge, so it needs an Android player. Each newline is doubled for
		// spacing in the HUD.
		AndroidJavaClass activityHelper = new AndroidJavaClass("com.pririto.helpers.ActivityHelper");

		AndroidJavaObject helper = activityHelper.CallStatic<AndroidJavaObject>("instance");
		githubInfo = helper.Call<string>("getGitHubLog");

		// Set HUD
		if (debugInfoPanel)
		{
			trackersInfoDynamicHUD.Clear();
			trackersInfoDynamicHUD.AddInfo("Github Log", "\n\n" + githubInfo.Replace("\n", "\n\n"));
			NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
		}
	}

	private void OnClickRandomHud(GameObject sender)
	{
		// Shows the Player Info HUD; Update fills it while it stays enabled.
		if (playerInfoDynamicHUD)
		{
			NGUITools.SetActive(playerInfoDynamicHUD.gameObject, true);
		}
		else
		{
			Debug.LogError("Couldnt find randomHud. Haha, no window info for you!");
		}
	}
	#region debug panels
	private void OnClickDebugQueuedWindows(GameObject sender)
	{
		// Each panel opener activates its panel and hides the tweak panel so the opened panel is
		// not covered. An unassigned reference only logs an error.
		if (debugQueuedWindowsPanel)
		{
			NGUITools.SetActive(debugQueuedWindowsPanel.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError("Couldnt find debugQueuedWindowsPanel. Haha, no window info for you!");
		}
	}

	private void OnClickDebugCameraEvents(GameObject sender)
	{
		if (debugCameraEventsPanel)
		{
			NGUITools.SetActive(debugCameraEventsPanel.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError("Couldnt find camera events panel. Haha, no window info for you!");
		}
	}

	private void OnClickDebugRateRecommendPanel(GameObject sender)
	{
		if(debugRateRecommendPanel)
		{
			NGUITools.SetActive(debugRateRecommendPanel.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError("Couldnt find debug rate recommend panel. Haha, no window info for you!");
		}
	}

	private void OnClickDebugTutorials(GameObject sender)
	{
		if (debugQueuedTutorialsPanel)
		{
			NGUITools.SetActive(debugQueuedTutorialsPanel.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError("Couldnt find debugQueuedTutorialsPanel. Haha, no window info for you!");
		}
	}

	private void OnClickDebugSlotsEngine(GameObject sender)
	{
		if (debugSlotsEngine)
		{
			NGUITools.SetActive(debugSlotsEngine.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError("Couldnt find debugQueuedWindowsPanel. Haha, no window info for you!");
		}
	}

	private void OnClickDebugLastHit(GameObject sender)
	{
		if (debugLastHit)
		{
			NGUITools.SetActive(debugLastHit.gameObject, true);
			ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		}
		else
		{
			Debug.LogError("Couldnt find debugLastHit. Haha, no window info for you!");
		}
	}
	#endregion
	#region Sampling
	private void OnResetSamplingClick(GameObject sender)
	{
		// Clears the machine's sampling data.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.ResetSampling();
	}

	private void OnSamplerButtonClick(GameObject sender)
	{
		// Hides the tweak panel, then picks the count from the sender's name. The checks run in
		// order, so a later match wins, and a name with none of the tokens keeps 1,000.
		// CancelInvoke stops pending Invoke calls on this component but not coroutines, so an
		// earlier RunSamples coroutine still runs.
		ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
		int eventsToRun = 1000;
		if (sender.name.Contains("1k")) { eventsToRun = 1000; }
		if (sender.name.Contains("10k")) { eventsToRun = 10000; }
		if (sender.name.Contains("100k")) { eventsToRun = 100000; }
		if (sender.name.Contains("1M")) { eventsToRun = 1000000; }
		CancelInvoke();
		StartCoroutine(RunSamples(eventsToRun));
	}

	/// <summary>
	/// Casts the machine to BlazingFactorySlotMachine. The button calling this is only built for
	/// that machine type.
	/// </summary>
	private void OnPARSCalcButtonClick(GameObject sender)
	{
		((BlazingFactorySlotMachine)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine).CalcAndPrintRTP(true);
	}

	private void OnBlazingHUDButtonClick(GameObject sender)
	{
		// Shows the Blazing HUD. From then on Update reads the arrow and plus/minus keys for it.
		if(blazingFactoryHUD)
		{
			NGUITools.SetActive(blazingFactoryHUD.gameObject, true);
		}
		else
		{
			Debug.LogError("Couldnt find blazingFactoryHUD. Haha, no window info for you!");
		}
	}

	private void OnLastSpinHUDButtonClick(GameObject sender)
	{
		if (lastSpinHUD)
		{
			NGUITools.SetActive(lastSpinHUD.gameObject, true);
		}
		else
		{
			Debug.LogError("Couldnt find lastSpinHUD. Haha, no window info for you!");
		}
	}

	IEnumerator RunSamples(int samplesToRun)
	{
		// Waits 0.2 s of scaled time after the panel is hidden, then calls SampleSpins with the
		// requested count.
		yield return new WaitForSeconds(.2f);
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.SampleSpins(samplesToRun);
	}
	#endregion
	#region VIP & Ads
	private void AddVipLevel(GameObject sender)
	{
		// Stops at the maximum VIP level. Otherwise it adds the points this level still needs,
		// posts the VIP bar and stats refreshes, and rechecks machine buttons.
		if (DefaultHandler<VipHandler>.Instance.GetVIPLevel(-1, 2) >= DefaultHandler<VipHandler>.Instance.GetMaxVIPLevel(2))
		{
			return;
		}

		App.Player.VipPonts += DefaultHandler<VipHandler>.Instance.GetTotalPointsToEarnThisLevel(-1, 2);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerVIPBar");
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void DeductVipLevel(GameObject sender)
	{
		// Sets the points to the threshold at index level - 2. For example, from level 5 it uses
		// GetRequiredPointsByIndex(3, 2). The guard on level 1 keeps the index at 0 or above,
		// since level 2 gives index 0.
		if (DefaultHandler<VipHandler>.Instance.GetVIPLevel(-1, 2) <= 1)
		{
			return;
		}

		App.Player.VipPonts = DefaultHandler<VipHandler>.Instance.GetRequiredPointsByIndex(DefaultHandler<VipHandler>.Instance.GetVIPLevel(-1, 2) - 2, 2);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerVIPBar");
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void ForceAdsToShow(GameObject sender)
	{
		// Branches on the wrapper's current state, not on the label. Color and text are set on the
		// sender's own NiceButton.
		if (AdsWrapper.AdsHacked())
		{
			sender.GetComponent<NiceButton>().SetColor(Color.yellow);
			sender.GetComponent<NiceButton>().label.text = "Force Ads\nHack: OFF";
			AdsWrapper.RestoreAdsLogic();
		}
		else
		{
			sender.GetComponent<NiceButton>().SetColor(Color.red);
			sender.GetComponent<NiceButton>().label.text = "Force Ads\nHack: ON";
			AdsWrapper.ForceAdsToShow();
		}
	}

	private void ForceVideoAdsToShow(GameObject sender)
	{
		// Branches on VideoAdsHacked. The color goes to the sender and the text goes to the stored
		// videoAdsHack button.
		if (AdsWrapper.VideoAdsHacked())
		{
			sender.GetComponent<NiceButton>().SetColor(Color.yellow);
			videoAdsHack.label.text = "Video Ads\nHack: OFF";
			AdsWrapper.RestoreVideoAdsLogic();
		}
		else
		{
			sender.GetComponent<NiceButton>().SetColor(Color.red);
			videoAdsHack.label.text = "Video Ads\nHack: ON";
			AdsWrapper.ForceVideoAdsToShow();
		}
	}

	private void ForceChartboostAdsToShow(GameObject sender)
	{
		// Switching this mode on also sets the other network-only button to yellow with OFF text.
		// Switching it off leaves the other button as it was.
		if (AdsWrapper.ChartboostForced())
		{
			chartBoostHack.SetColor(Color.yellow);
			chartBoostHack.label.text = "Chartboost\nOnly: OFF";
			AdsWrapper.RestoreChartboostLogic();
		}
		else
		{
			chartBoostHack.SetColor(Color.red);
			chartBoostHack.label.text = "Chartboost\nOnly: ON";
			appLovinHack.SetColor(Color.yellow);
			appLovinHack.label.text = "Applovin\nOnly: OFF";
			AdsWrapper.ForceChartboostOnly();
		}
	}

	private void ForceApplovinAdsToShow(GameObject sender)
	{
		if (AdsWrapper.ApplovinForced())
		{
			appLovinHack.SetColor(Color.yellow);
			appLovinHack.label.text = "Applovin\nOnly: OFF";
			AdsWrapper.RestoreApplovinLogic();
		}
		else
		{
			appLovinHack.SetColor(Color.red);
			appLovinHack.label.text = "Applovin\nOnly: ON";
			chartBoostHack.SetColor(Color.yellow);
			chartBoostHack.label.text = "Chartboost\nOnly: OFF";
			AdsWrapper.ForceApplovinOnly();
		}
	}
	#endregion
	#region Date & Time
	private void OnResetDays(GameObject sender)
	{
		// Both RESET buttons land here. The simulated date is reset through the DateTimeCheat on
		// this GameObject, then the date label and machine buttons are refreshed.
		this.GetComponent<DateTimeCheat>().ResetDays(sender);

		currentDate.Label.text = DateTimeCheat.GetSimulatedDate();

		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}

	private void AddDays(GameObject sender)
	{
		// Returns if this GameObject has no DateTimeCheat. After the shift, the sales handler is
		// reset and sale progression updated, then the date label and machine buttons are
		// refreshed.
		if(this.GetComponent<DateTimeCheat>() == null)
		{
			return;
		}

		if (sender == plus21days.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(21, true);
		}
		else if (sender == minus21days.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(-21, true);
		}
		else if (sender == plus14days.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(14, true);
		}
		else if (sender == minus14days.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(-14, true);
		}
		else if (sender == plus1days.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(1, true);
		}
		else if (sender == minus1days.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(-1, true);
		}
		else if (sender == plus1daysQuiet.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(1, false);
		}
		else if (sender == minus1daysQuiet.gameObject)
		{
			this.GetComponent<DateTimeCheat>().AddDays(-1, false);
		}

		if (DefaultHandler<SalesHandler>.Instance != null)
		{
			DefaultHandler<SalesHandler>.Instance.Reset();
		}

		if (MonoSingleton<SaleWindowManager>.Instance != null)
		{
			MonoSingleton<SaleWindowManager>.Instance.UpdateProgression();
		}

		if (currentDate.Label != null)
		{
			currentDate.Label.text = DateTimeCheat.GetSimulatedDate();
		}


		if (MonoSingleton<MachineStateManager_03>.Instance != null)
		{
			MonoSingleton<MachineStateManager_03>.Instance.OnCheckMachineButtonStates();
		}
	}
	#endregion
	#region Reel Cheats


	void SetFixedResults()
	{
		// set fixed line results
		string[] results = new string[MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels];
		// One slot per reel, read from reelButtons in reel order. A button still showing "??"
		// leaves null in its slot. This expects reelButtons to hold at least numberOfReels
		// entries, as the Reel Cheats grid provides. A new array is assigned on every call.
		for (int i = 0; i < results.Length; ++i)
		{
			if (reelButtons[i].label.text != "??")
				results[i] = reelButtons[i].label.text;
		}
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugFixedResults = results;
	}

	private void OnCheatEnabledCheckboxClicked(bool value)
	{
		// The flag is set before the results, so enabling the cheat also captures the current
		// button selections.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceFixed = value;
		SetFixedResults();
	}

	private void OnForceFreespinClicked(bool value)
	{
		// This handler and the minigame, scatter, jackpot and symbol-guarantee handlers below copy
		// the new checkbox state straight into the matching SlotsEngine debug flag.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceFreespin = value;
	}

	private void OnForceMinigameClicked(bool value)
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceMinigame = value;
	}

	private void OnForceScatterClicked(bool value)
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceScatter = value;
	}

	private void OnForceJackpotClicked(bool value)
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceJackpot = value;
	}

	private void OnGuaranteeJackpotSymbolsClicked(bool value)
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugGuaranteeJackpotSymbols = value;
	}

	private void OnTheFruitScatter1Clicked(GameObject sender)
	{
		string[] entries = new string[] { "02", "03", "04", "05", "06" };
		// Each reel independently gets one code from the list, so repeats across reels are
		// allowed.
		for (int i = 0; i < reelButtons.Count; i++)
		{
			reelButtons[i].label.text = entries[RandomSet.singleInRange(0, entries.Length - 1)];
		}

		SetFixedResults();
	}
	private void OnTheFruitScatter2Clicked(GameObject sender)
	{
		string[] entries = new string[] { "07", "08", "09" };
		for (int i = 0; i < reelButtons.Count; i++)
		{
			reelButtons[i].label.text = entries[RandomSet.singleInRange(0, entries.Length - 1)];
		}

		SetFixedResults();
	}
	private void OnTheFruitScatter3Clicked(GameObject sender)
	{
		// The second reel is picked among the others, so two different reels get a 7.
		int firstReel = RandomSet.singleInRange(0, reelButtons.Count - 1);
		reelButtons[firstReel].label.text = "10";
		// Example with 5 reels: first reel 3 and offset 4 give (3 + 4) % 5 = 2. The other reels
		// keep whatever their buttons showed before.
		reelButtons[(firstReel + RandomSet.singleInRange(1, reelButtons.Count - 1)) % reelButtons.Count].label.text = "10";

		SetFixedResults();
	}

	private void OnForceKeyClicked(bool value)
	{
		if(originalKeyDropRate == -1)
		{
			originalKeyDropRate = Economy.keyDropRate;
		}
		Economy.keyDropRate = (Economy.keyDropRate != -1) ? 1000 : originalKeyDropRate;
	}

	private void OnEarnFastExperienceClicked(bool value)
	{
		// The experience handlers here and the big-win, rubies and loss handlers below copy the
		// checkbox state into the matching flag.
		PlayerScore.Instance.forceFastExp = value;
	}

	private void OnEarnNoExperienceClicked(bool value)
	{
		PlayerScore.Instance.forceNoExp = value;
	}

	private void OnGetBigWinsClicked(bool value)
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugGetBigWins = value;
	}
	
	private void OnForceRubiesClicked(bool value)
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceRubies = value;
	}

	private void OnForceLossClicked(bool value)
	{
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.debugForceLoss = value;
	}

	private void OnSetToNextSymbol(GameObject sender)
	{
		List<string> symbolList = new List<string>(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.allSymbols);
		symbolList.Add("??");

		// A label that is not in the list gives -1, which the loop below turns into index 0.
		int i = symbolList.IndexOf(sender.GetComponent<NiceButton>().label.text);

		//filter out bad symbols
		do
		{
			// Steps forward with wrap-around, skipping the XP and jackpot symbols. "??" is never
			// skipped, so the loop always ends. Example with symbols A, XP, B plus "??": from A it
			// passes XP and stops on B; from "??" it wraps to A.
			i = (i + 1) % symbolList.Count;
		} while (symbolList[i] == SlotMachine.SYMBOL_XP ||
			symbolList[i] == SlotMachine.SYMBOL_JACKPOT);

		NiceButton btn = sender.GetComponent<NiceButton>();
		btn.label.text = symbolList[i];
		// The symbol name is also the sprite name in the panel's symbols atlas. If the atlas has
		// that sprite, the image shows and the text hides; otherwise the text stays visible.
		btn.background.spriteName = symbolList[i];
		btn.background.atlas = ScriptedDebugPanel.Instance.symbolsAtlas;

		bool exists = btn.background.atlas.GetListOfSprites().Contains(btn.background.spriteName);
		NGUITools.SetActive(btn.background.gameObject, exists);
		NGUITools.SetActive(btn.label.gameObject, !exists);

		SetFixedResults();
	}
	#endregion
	#region Game events
	private void OnResetGameEvents(GameObject sender)
	{
		// Restarts every game event; the ticket and almost-complete buttons below also apply to
		// all events at once.
		MonoSingleton<GameEventsManager>.Instance.restartAllEvents();
	}

	private void OnAddGameEventTickets(GameObject sender)
	{
		MonoSingleton<GameEventsManager>.Instance.allEventsPlusTickets(10);
	}

	private void OnSubGameEventTickets(GameObject sender)
	{
		MonoSingleton<GameEventsManager>.Instance.allEventsPlusTickets(-9);
	}

	private void OnAlmostCompleteGameEvents(GameObject sender)
	{
		MonoSingleton<GameEventsManager>.Instance.almostCompleteAllEvents();
	}
	#endregion
	#region Ach Levels
	private void OnResetAchievementBasedLevel(GameObject sender)
	{
		// Resets the achievement-based level through AchievementLevelingManager.
		AchievementLevelingManager.ResetLevel();
	}
	#endregion
}
