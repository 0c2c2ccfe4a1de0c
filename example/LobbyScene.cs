/*
 * Builds nine lobby machine tiles in code, lays them in a carousel slider, prints what each tile
 * and the carousel show over time, then taps two tiles. The date cheat offset is written to
 * PlayerPrefs and the player level is set before any tile exists. The state and tween managers are
 * also created before the tiles, so all of them are in place when the first frame runs. Each Tile
 * keeps the labels and child objects its displays drive, so Shows can read them back after frames
 * advance. The arrows and path live in static fields because ShowCarousel and ShowView read them
 * after Carousel returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The lobby's machine tiles on the day the data file's dates are set around (2027-03-01, moved to by
// the date cheat): each tile is a MachineDisplayRoot with the usual displays, refreshed by
// MachineStateManager_03. The tiles sit in the carousel's machine slider, hidden while out of the
// camera's view, under a lit path of dots and between scroll arrows; then a locked and an unlocked
// tile are tapped.
public static class LobbyScene
{
	/// <summary>
	/// Holds the references for one tile, so Shows reads what the displays wrote without searching
	/// the hierarchy.
	/// </summary>
	class Tile
	{
		public MachineDisplayRoot root;
		/// <summary>
		/// These are assigned inside the setup lambdas in Build, so they are set by the time Build
		/// returns.
		/// </summary>
		public UILabel level, release, available, countdown, jackpot;
		public GameObject comingSoon, isNew, vipEarly, levelLocked, trial;
	}

	/// <summary>
	/// Creates a child of parent named after the component type, adds T, runs setup on it and
	/// returns it.
	/// </summary>
	static T Add<T>(GameObject parent, Action<T> setup = null) where T : Component
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = typeof(T).Name;
		// Unity defers Awake and OnEnable on an inactive object. Adding T while inactive lets
		// setup assign its fields before either runs. On an active object, they would run with the
		// fields still unset.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (setup != null)
		{
			setup(c);
		}
		// Activation runs the component's Awake and OnEnable, with setup's values already in
		// place.
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// Puts each label on a new child of the display it belongs to.
	/// </summary>
	static UILabel Label(Component parent)
	{
		return NGUITools.AddChild(parent.gameObject).AddComponent<UILabel>();
	}

	/// <summary>
	/// Makes a MachineDisplayRoot named after the machine at world x, then adds one child per
	/// display. Each child is built through Add, so it is wired before it wakes.
	/// </summary>
	static Tile Build(string machine, float x)
	{
		Tile t = new Tile();
		t.root = new GameObject(machine).AddComponent<MachineDisplayRoot>();
		// The name is set before any display is added, so each display activated by Add finds it
		// already set.
		t.root.MachineName = machine;
		t.root.transform.position = new Vector3(x, 0, 0);
		GameObject go = t.root.gameObject;
		Add<MachineButton>(go);
		Add<MachineTransitionTweenPushAway>(go);
		Add<DarkenOnLocked>(go);
		// levelLabel is a non-public field set by reflection. The same label is kept in t.level
		// for Shows.
		t.levelLocked = Add<MachineLevelLocked>(go, d => Program.Set(d, "levelLabel", t.level = Label(d))).gameObject;
		t.comingSoon = Add<MachineComingSoon>(go, d => { d.showActualDate = false; d.releaseDateLabel = t.release = Label(d); d.availableLabel = t.available = Label(d); }).gameObject;
		t.isNew = Add<MachineNew>(go).gameObject;
		t.vipEarly = Add<MachineVIPEarlyUnlock>(go, d => { d.vipLevelRequirementLabel = Label(d); d.releaseDateLabel = Label(d); }).gameObject;
		// The countdown kept in the Tile is the same label object as unlockedTime, so Shows prints
		// whatever the display writes there.
		t.trial = Add<MachineNewTemporaryUnlock>(go, d => { d.newUnlockedForLabel = Label(d); d.unlockedTime = t.countdown = Label(d); }).gameObject;
		// The UIJackpot child is built and activated inside MachineJackpot's setup. It therefore
		// exists, and the private uiJackPot points to it, before MachineJackpot itself activates.
		Add<MachineJackpot>(go, d => Program.Set(d, "uiJackPot", Add<UIJackpot>(d.gameObject, p => t.jackpot = p.label = Label(p))));
		return t;
	}

	/// <summary>
	/// Joins the tile's button state and "dark" or "lit", taken from whether the machine's locked
	/// state is locked. It then adds one part for each display object that is active. activeSelf is
	/// checked, so a display counts even if a parent were inactive.
	/// </summary>
	static string Shows(Tile t)
	{
		List<string> parts = new List<string>();
		parts.Add(t.root.ButtonState.ToString());
		parts.Add(t.root.MachineState.LockedState.IsLocked() ? "dark" : "lit");
		if (t.levelLocked.activeSelf)
		{
			parts.Add("locked until level " + t.level.text);
		}
		if (t.comingSoon.activeSelf)
		{
			parts.Add(t.available.text + " " + t.release.text);
		}
		if (t.isNew.activeSelf)
		{
			parts.Add("NEW");
		}
		if (t.vipEarly.activeSelf)
		{
			parts.Add("VIP early access");
		}
		if (t.trial.activeSelf)
		{
			parts.Add("free trial " + t.countdown.text);
		}
		if (t.jackpot != null)
		{
			parts.Add("jackpot " + t.jackpot.text);
		}
		return string.Join(", ", parts);
	}

	public static void Run()
	{
		// Stores the whole days from today's UTC date to the target date under the date cheat's
		// key. If today were 10 days before the target, 10 is stored. After it, the value is
		// negative.
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, (new DateTime(2027, 3, 1) - DateTime.UtcNow.Date).Days);
		App.Player.level = 5;
		// Created before the tiles, so it already exists when their displays activate.
		new GameObject("MachineStateManager").AddComponent<MachineStateManager_03>();
		new GameObject("TransitionTweens").AddComponent<MachineTransitionTweenManager>();
		List<Tile> tiles = new List<Tile>();
		string[] machines = { "classic7s", "wildWest", "pharaoh", "frostQueen", "dragonGold", "monsterHunt", "royalVault", "blazingFactory", "theFruit" };
		// x = i * 300 puts classic7s at 0, wildWest at 300 and theFruit at 2400, one grid cell
		// apart.
		for (int i = 0; i < machines.Length; i++)
		{
			tiles.Add(Build(machines[i], i * 300));
		}
		MachineButtonSliderController slider = Carousel(tiles);
		// One frame lets the new components run their first update before the tile states are
		// printed.
		EngineHost.Frame();
		Console.WriteLine("lobby on " + DateTimeCheat.GetSimulatedDate() + ", player level " + App.Player.level + ", VIP " + DefaultHandler<VipHandler>.Instance.GetVIPLevel());
		foreach (Tile t in tiles)
		{
			Console.WriteLine("  " + t.root.MachineName + ": " + Shows(t));
		}

		ShowCarousel(slider);

		Console.WriteLine("tap wildWest (locked):");
		// tiles keeps the order of machines, so index 1 is wildWest and index 0 is classic7s.
		EngineHost.Tap(tiles[1].root.GetComponentInChildren<MachineButton>().gameObject);
		Console.WriteLine("tap classic7s (available):");
		EngineHost.Tap(tiles[0].root.GetComponentInChildren<MachineButton>().gameObject);
		// The push-away tween's position is read 0.5 s in. The loaded level is read after 1.1 s in
		// total.
		EngineHost.Advance(0.5f);
		Console.WriteLine("  wildWest pushed to x = " + tiles[1].root.GetComponentInChildren<MachineTransitionTweenPushAway>().transform.localPosition.x);
		EngineHost.Advance(0.6f);
		Console.WriteLine("  loaded level " + Application.loadedLevelName + " with machine " + LevelManager.CurrentLevel.displayName);
	}

	/// <summary>
	/// Kept static because ShowCarousel and ShowView read them after Carousel has returned.
	/// </summary>
	static MenuCarouselScrollArrows1 arrows;
	static MainMenuCarouselPath path;

	// A camera, the slider panel with its grid of tiles (and the high roller button), the scroll
	// arrows and a path of nine dots above, three of them lit in turn.
	static MachineButtonSliderController Carousel(List<Tile> tiles)
	{
		Camera cam = new GameObject("UICamera").AddComponent<Camera>();
		// An orthographic size of 320 is half of 640, so the camera's view height matches the
		// panel's clip height.
		cam.orthographicSize = 320;
		cam.transform.position = new Vector3(0, 0, -10);
		new GameObject("Layouts").AddComponent<UISavedLayoutsManager>();
		new GameObject("GameControlUI").AddComponent<GameControlUI>();
		GameObject panel = new GameObject("MachineSlider");
		// The clip is centred at the origin, 960 by 640. At a 300 cell width, 960 shows 3.2 tiles
		// at once, so most tiles start out of view.
		panel.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 960, 640);
		// Kept inactive while the slider's references are wired, then activated once the grid is
		// filled.
		panel.SetActive(false);
		MachineButtonSliderController slider = panel.AddComponent<MachineButtonSliderController>();
		slider.draggablePanel = panel.AddComponent<UIDraggablePanel>();
		slider.centerOnTargetComp = panel.AddComponent<UICenterOnTarget>();
		// A cell width of 300 matches the spacing Build gave the tiles.
		slider.gridObject = Add<UIGrid>(panel, g => g.cellWidth = 300);
		slider.gridObject.gameObject.AddComponent<MachineCamHolder>().cameraThatDrawsItems = cam;
		foreach (Tile t in tiles)
		{
			GameObject go = t.root.gameObject;
			go.transform.parent = slider.gridObject.transform;
			// The 280-unit sprite and collider leave a 20-unit gap in each 300 cell. The collider
			// is what makes the tile tappable.
			NGUITools.AddChild(go).AddComponent<UISprite>().transform.localScale = new Vector3(280, 280, 1);
			go.AddComponent<BoxCollider>().size = new Vector3(280, 280, 1);
			MachineOutOfViewAlpha hide = go.AddComponent<MachineOutOfViewAlpha>();
			// Each tile gets its own UIPanel, so the whole tile fades through that panel's alpha,
			// which ShowView reads.
			hide.panelToHide = go.AddComponent<UIPanel>();
			hide.recalculateOnLayoutChange = true;
		}
		HighRollerManager highRoller = new GameObject("HighRoller").AddComponent<HighRollerManager>();
		highRoller.highRollerButtonPrefab = EngineHost.CreatePrefab("HighRollerButton");
		panel.SetActive(true);
		// Called after activation and after every tile is in the grid, so the slider sees all
		// nine.
		slider.HandleMachinesPopulated();
		slider.RefreshSlider();

		GameObject arrowsGo = new GameObject("ScrollArrows");
		// Same pattern as Add: the arrows' fields are wired before the object activates.
		arrowsGo.SetActive(false);
		arrows = arrowsGo.AddComponent<MenuCarouselScrollArrows1>();
		arrows.cam = cam;
		arrows.draggablePanel = slider.draggablePanel;
		// The first and last tiles' sprites are handed over as the two ends of the row.
		arrows.firstItem = tiles[0].root.GetComponentInChildren<UISprite>();
		arrows.lastItem = tiles[tiles.Count - 1].root.GetComponentInChildren<UISprite>();
		arrows.leftButton = Add<UIButton>(arrowsGo);
		arrows.rightButton = Add<UIButton>(arrowsGo);
		// The alpha tweens are added disabled, so they do not play when the arrows activate.
		arrows.left = Add<TweenAlpha>(arrows.leftButton.gameObject, a => a.enabled = false);
		arrows.right = Add<TweenAlpha>(arrows.rightButton.gameObject, a => a.enabled = false);
		arrowsGo.SetActive(true);

		GameObject menu = new GameObject("Menu");
		menu.SetActive(false);
		menu.AddComponent<MenuFlatDraggable>().centerOnTarget = slider.centerOnTargetComp;
		MainMenuCarouselPathDot dot = EngineHost.CreatePrefab("PathDot").AddComponent<MainMenuCarouselPathDot>();
		dot.dotNormal = Add<UISprite>(dot.gameObject);
		dot.dotToggleOn = Add<UISprite>(dot.gameObject);
		// The lit sprite starts inactive. ShowCarousel prints a "*" only for dots whose lit sprite
		// is active.
		dot.dotToggleOn.gameObject.SetActive(false);
		dot.dotToggleTweenScale = dot.dotToggleOn.gameObject.AddComponent<TweenScale>();
		dot.dotArrow = EngineHost.CreatePrefab("DotArrow");
		dot.dotArrow.AddComponent<DisableSelfTimer>();
		// The path is built from the dot prefab. The per-dot and extra delays of 0.5 s match the
		// 0.5 s steps in ShowCarousel.
		path = Add<MainMenuCarouselPath>(menu, p => { p.pathPointPrefab = dot; p.numLighted = 4; p.extraDelay = 0.5f; p.delayPerDot = 0.5f; p.lastDot = true; p.recentreOnDots = false; });
		menu.SetActive(true);
		return slider;
	}

	static void ShowCarousel(MachineButtonSliderController slider)
	{
		// clipRange.z is the clip width, 960, and childCount is the number of entries in the grid.
		Console.WriteLine("carousel: clip width " + slider.GetComponent<UIPanel>().clipRange.z + ", " + slider.gridObject.transform.childCount + " buttons");
		// Prints the path after 0.5, 1.0 and 1.5 s. "with arrow" appears while a DisableSelfTimer,
		// the dot arrow, is under the path.
		for (int step = 0; step < 3; step++)
		{
			EngineHost.Advance(0.5f);
			Console.WriteLine("  path " + string.Concat(path.pathPointsList.ConvertAll(d => d.dotToggleOn.gameObject.activeSelf ? "*" : ".")) + (path.GetComponentInChildren<DisableSelfTimer>() != null ? " with arrow" : ""));
		}
		EngineHost.Advance(1.5f);
		ShowView(slider, "at start");
		// Find works by name because each tile root is named after its machine.
		slider.centerOnMachine(GameObject.Find("dragonGold"));
		EngineHost.Advance(1.5f);
		ShowView(slider, "centred on dragonGold");
		slider.setToLeftmostMachine();
		// A single frame is run after setToLeftmostMachine, before the view is read.
		EngineHost.Frame();
		ShowView(slider, "back to the left");
	}

	/// <summary>
	/// A tile counts as shown when its own panel's alpha is above 0. The panel x is rounded, and
	/// each arrow is listed only while its button is enabled.
	/// </summary>
	static void ShowView(MachineButtonSliderController slider, string when)
	{
		List<string> shown = new List<string>();
		foreach (MachineOutOfViewAlpha tile in slider.GetComponentsInChildren<MachineOutOfViewAlpha>())
		{
			if (tile.panelToHide.alpha > 0)
			{
				shown.Add(tile.name);
			}
		}
		Console.WriteLine("  " + when + ": panel x " + Mathf.Round(slider.transform.localPosition.x) + ", shown " + string.Join(" ", shown)
			+ (arrows.leftButton.isEnabled ? ", left arrow" : "") + (arrows.rightButton.isEnabled ? ", right arrow" : ""));
	}
}
