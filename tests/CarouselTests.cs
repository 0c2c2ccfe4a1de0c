/*
 * Checks the lobby's carousel components by building small object trees in code, stepping the
 * engine host frame by frame or by simulated seconds, and reading back positions, activity, alpha
 * and enabled state. Most builders create objects inactive, fill in the component's fields and
 * only then activate them, because Awake and OnEnable run on activation and must see that wiring.
 * The helpers give fixed geometry: 200-wide items, a 960 by 640 clip and a camera at z -10. The
 * asserted numbers follow from that geometry.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby carousel: path dots, scroll arrows, the machine slider and tiles hidden off-screen.
public class CarouselTests : EngineTest
{
	/// <summary>
	/// Registered under MachineButtonSliderController.OnMachineButtonSliderControllerReady, with a
	/// method of that same name; heard counts the calls so the slider test can check the notice
	/// arrives exactly once.
	/// </summary>
	class ReadyObserver : MonoBehaviour
	{
		public int heard;

		void OnMachineButtonSliderControllerReady(Notification n)
		{
			heard++;
		}
	}

	static Camera Cam(float x, float size = 320f)
	{
		Camera cam = new GameObject("Camera").AddComponent<Camera>();
		cam.orthographicSize = size;
		// With orthographicSize 320 the camera sees 640 units vertically around x, and z -10 keeps
		// it in front of the widgets at z 0.
		cam.transform.position = new Vector3(x, 0f, -10f);
		return cam;
	}

	// A widget 200 wide centred on x.
	static GameObject Item(GameObject parent, float x, string name = "item")
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = name;
		go.AddComponent<UISprite>();
		go.transform.localPosition = new Vector3(x, 0f, 0f);
		// The 200 scale is the width the comment above means, so an item's edges lie at x - 100
		// and x + 100; a tile at 0 therefore has its left edge at -100.
		go.transform.localScale = new Vector3(200f, 200f, 1f);
		return go;
	}

	static UIDraggablePanel Panel(string name, float clipWidth = 960f)
	{
		GameObject go = new GameObject(name);
		// clipRange holds centre x, centre y, width and height, so by default the panel clips a
		// 960 by 640 area around its own origin.
		go.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, clipWidth, 640f);
		return go.AddComponent<UIDraggablePanel>();
	}

	// A menu panel with a path (at x = 200) of five dots built from a prefab.
	MainMenuCarouselPath BuildPath(bool previousStage, out MenuFlatDraggable menu)
	{
		// isPreviousStage picks between the two flows tested below: false plays the delayed dot
		// animation and true lights the dots at once.
		new GameObject("GameControlUI").AddComponent<GameControlUI>().isPreviousStage = previousStage;
		UIDraggablePanel panel = Panel("Menu");
		// The menu stays inactive until its centring target and button array are assigned, so its
		// start-up code finds them set.
		GameObject menuGo = Inactive("MenuFlatDraggable");
		menu = menuGo.AddComponent<MenuFlatDraggable>();
		menu.centerOnTarget = panel.gameObject.AddComponent<UICenterOnTarget>();
		menu.menuButtons = new[] { menuGo.AddComponent<UIButton>() };
		menuGo.SetActive(true);

		// Arrow and dot are registered as prefabs. The path clones the dot once per point. Checks
		// can then tell by its DisableSelfTimer which dot got an arrow clone.
		GameObject arrow = EngineHost.CreatePrefab("Arrow");
		arrow.AddComponent<DisableSelfTimer>();
		MainMenuCarouselPathDot dot = EngineHost.CreatePrefab("PathDot").AddComponent<MainMenuCarouselPathDot>();
		dot.dotNormal = NGUITools.AddChild(dot.gameObject).AddComponent<UISprite>();
		dot.dotToggleOn = NGUITools.AddChild(dot.gameObject).AddComponent<UISprite>();
		// The toggle-on sprite starts inactive, so Lit reads false until the path switches a dot
		// on.
		dot.dotToggleOn.gameObject.SetActive(false);
		dot.dotToggleTweenScale = dot.dotToggleOn.gameObject.AddComponent<TweenScale>();
		dot.dotArrow = arrow;
		dot.disableArrowTime = 1f;

		// The path's parent sits at the panel origin, so x 200 here is also x 200 in panel space,
		// the offset the centring check cancels.
		GameObject pathGo = NGUITools.AddChild(NGUITools.AddChild(panel.gameObject));
		pathGo.transform.localPosition = new Vector3(200f, 0f, 0f);
		pathGo.SetActive(false);
		MainMenuCarouselPath path = pathGo.AddComponent<MainMenuCarouselPath>();
		path.numOfPathPoints = 5;
		path.pathPointPrefab = dot;
		// Two dots are asked to light without delay and two more with delay. The expected timings
		// are dot 1 at extraDelay = 0.5 s and dot 2 at 0.5 + 0.25 = 0.75 s. The checks at 0.6 s
		// and 0.85 s fall between those moments.
		path.numLightedNoDelay = 2;
		path.numLighted = 2;
		path.extraDelay = 0.5f;
		path.delayPerDot = 0.25f;
		path.lastDot = true;
		pathGo.SetActive(true);
		return path;
	}

	static bool[] Lit(MainMenuCarouselPath path)
	{
		// A dot counts as lit when its toggle-on child is active itself, whatever the state of its
		// parents.
		return path.pathPointsList.ConvertAll(d => d.dotToggleOn.gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void C1_DotsBuiltPlacedAndLitInOrderWithArrowOnLast()
	{
		MenuFlatDraggable menu;
		MainMenuCarouselPath path = BuildPath(false, out menu);
		EngineHost.Frame();
		Assert.Equal(5, path.pathPointsList.Count);
		MainMenuCarouselPathDot dot1 = path.pathPointsList[1];
		Assert.Equal("PathPoint_1", dot1.name);
		Assert.Equal(-33f, dot1.transform.localPosition.x);
		Assert.InRange(dot1.transform.localPosition.y, -10f, 10f);
		Assert.Equal("box_trough", dot1.dotNormal.spriteName);
		Assert.Equal(Color.cyan, path.pathPointsList[0].dotToggleOn.color);
		// Two no-delay dots asked for light one at once; the rest follow 0.5 s and 0.75 s later.
		Assert.Equal(new[] { true, false, false, false, false }, Lit(path));
		// The menu button is expected to stay disabled while dots are still lighting, and to be
		// enabled once the third dot is on.
		Assert.False(menu.menuButtons[0].isEnabled);

		EngineHost.Advance(0.6f);
		Assert.Equal(new[] { true, true, false, false, false }, Lit(path));
		EngineHost.Advance(0.25f);
		Assert.Equal(new[] { true, true, true, false, false }, Lit(path));
		// The arrow clone is expected under dot 2, the last lit, and not under dot 1, with
		// disableArrowTime copied into its timer.
		DisableSelfTimer arrow = path.pathPointsList[2].GetComponentInChildren<DisableSelfTimer>();
		Assert.Equal(1f, arrow.time);
		Assert.Null(path.pathPointsList[1].GetComponentInChildren<DisableSelfTimer>());
		Assert.True(menu.menuButtons[0].isEnabled);

		// 1.2 s is past the arrow's 1 s timer, so it should have switched itself off.
		EngineHost.Advance(1.2f);
		Assert.False(arrow.gameObject.activeSelf);
		// The last lit dot (x = 200 + 0 in the panel) is centred in the clip area.
		Assert.Equal(-200f, menu.centerOnTarget.transform.localPosition.x, 1);
	}

	[Fact]
	public void C1_ReturnFromPreviousStageLightsAtOnceWithoutRecentring()
	{
		MenuFlatDraggable menu;
		MainMenuCarouselPath path = BuildPath(true, out menu);
		EngineHost.Frame();
		// On return from the previous stage the first frame already shows three lit dots and an
		// enabled button. Half a second later the centring target has not moved.
		Assert.Equal(new[] { true, true, true, false, false }, Lit(path));
		Assert.True(menu.menuButtons[0].isEnabled);
		EngineHost.Advance(0.5f);
		Assert.Equal(0f, menu.centerOnTarget.transform.localPosition.x);
	}

	[Fact]
	public void C2_ArrowsFollowFirstAndLastItemsAndScroll()
	{
		// The start state follows from the geometry: the 960 clip spans -480 to 480. The first
		// item's left edge at -400 is inside, so the left arrow is disabled. The last item's right
		// edge at 800 is outside, so the right arrow is enabled.
		UIDraggablePanel panel = Panel("Carousel");
		GameObject go = Inactive("Arrows");
		MenuCarouselScrollArrows1 arrows = go.AddComponent<MenuCarouselScrollArrows1>();
		arrows.draggablePanel = panel;
		arrows.cam = Cam(0f);
		arrows.firstItem = Item(panel.gameObject, -300f).GetComponent<UISprite>();
		arrows.lastItem = Item(panel.gameObject, 700f).GetComponent<UISprite>();
		arrows.leftButton = Item(go, -400f).AddComponent<UIButton>();
		arrows.rightButton = Item(go, 400f).AddComponent<UIButton>();
		arrows.left = arrows.leftButton.gameObject.AddComponent<TweenAlpha>();
		arrows.right = arrows.rightButton.gameObject.AddComponent<TweenAlpha>();
		// The fades start disabled and last 0.2 s, so the 0.3 s advance lets the first one finish;
		// tweenFactor 1 is read as shown and 0 as hidden.
		arrows.left.enabled = arrows.right.enabled = false;
		arrows.left.duration = arrows.right.duration = 0.2f;
		// Each button gets a collider because NGUI delivers clicks only to objects with colliders.
		arrows.leftButton.gameObject.AddComponent<BoxCollider>();
		arrows.rightButton.gameObject.AddComponent<BoxCollider>();
		// Taps reach the scroll methods only through these handlers, so the first left tap checks
		// that a disabled arrow does not scroll.
		UIEventListener.Get(arrows.leftButton.gameObject).onClick += b => arrows.ScrollLeft();
		UIEventListener.Get(arrows.rightButton.gameObject).onClick += b => arrows.ScrollRight();
		go.SetActive(true);
		EngineHost.Advance(0.3f);
		Assert.False(arrows.leftButton.isEnabled);
		Assert.True(arrows.rightButton.isEnabled);

		// The hidden left arrow takes no tap.
		EngineHost.Tap(arrows.leftButton.gameObject);
		EngineHost.Advance(1.5f);
		Assert.Equal(0f, panel.transform.localPosition.x);
		EngineHost.Tap(arrows.rightButton.gameObject);
		EngineHost.Advance(1.5f);
		// One right scroll is expected to move the panel by 500, which brings the last item into
		// view and disables the right arrow.
		Assert.Equal(-500f, panel.transform.localPosition.x, 1);
		Assert.True(arrows.leftButton.isEnabled);
		Assert.Equal(1f, arrows.left.tweenFactor);
		Assert.False(arrows.rightButton.isEnabled);
		Assert.Equal(0f, arrows.right.tweenFactor);

		EngineHost.Tap(arrows.leftButton.gameObject);
		EngineHost.Advance(1.5f);
		Assert.Equal(0f, panel.transform.localPosition.x, 1);
		Assert.False(arrows.leftButton.isEnabled);
		Assert.True(arrows.rightButton.isEnabled);
	}

	MachineButtonSliderController BuildSlider()
	{
		Cam(0f);
		GameObject root = new GameObject("UIRoot");
		UIRoot uiRoot = root.AddComponent<UIRoot>();
		// FixedSize scaling makes the UI height fixed regardless of screen pixels, which sets the
		// clip width checked in the test below.
		uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
		UIDraggablePanel panel = Panel("Slider", 100f);
		panel.transform.parent = root.transform;
		panel.gameObject.SetActive(false);
		MachineButtonSliderController slider = panel.gameObject.AddComponent<MachineButtonSliderController>();
		slider.draggablePanel = panel;
		slider.centerOnTargetComp = panel.gameObject.AddComponent<UICenterOnTarget>();
		slider.gridObject = NGUITools.AddChild(panel.gameObject).AddComponent<UIGrid>();
		// Tiles all start at x 0; the grid is expected to space them 300 apart when it
		// repositions.
		slider.gridObject.cellWidth = 300f;
		for (int i = 0; i < 3; i++)
		{
			Item(slider.gridObject.gameObject, 0f, "tile" + i);
		}
		panel.gameObject.SetActive(true);
		return slider;
	}

	[Fact]
	public void C3_SliderReadyClipWidthRepositionAndCentring()
	{
		ReadyObserver observer = new GameObject("Observer").AddComponent<ReadyObserver>();
		NotificationCenter.DefaultCenter.AddObserver(observer, MachineButtonSliderController.OnMachineButtonSliderControllerReady);
		MachineButtonSliderController slider = BuildSlider();
		UIPanel panel = slider.GetComponent<UIPanel>();
		EngineHost.Frame();
		Assert.Equal(1, observer.heard);
		// 960 screen pixels at a fixed UI height of 720 for a 640 pixel screen.
		Assert.Equal(1080f, panel.clipRange.z, 1);

		Item(slider.gridObject.gameObject, 0f, "tile3");
		// Sorting by name in reverse puts tile3 first at 0 and tile0 last at 3 × 300 = 900.
		slider.MachineSortingDelegate = (a, b) => string.CompareOrdinal(b.name, a.name);
		slider.RefreshSlider();
		EngineHost.Frame();
		// Right after the refresh frame tile0 has not moved yet; the new layout is only expected
		// after a further 0.1 s.
		Assert.Equal(0f, GameObject.Find("tile0").transform.localPosition.x);
		EngineHost.Advance(0.1f);
		Assert.Equal(new[] { 0f, 300f, 600f, 900f }, new[] { "tile3", "tile2", "tile1", "tile0" }.Select(n => GameObject.Find(n).transform.localPosition.x).ToArray());

		// tile1 is at 600 after the reverse sort, so centring it should move the panel to -600.
		slider.centerOnMachine(GameObject.Find("tile1"));
		EngineHost.Advance(1.5f);
		Assert.Equal(-600f, slider.transform.localPosition.x, 1);
		// The leftmost tile's left edge (-100) meets the clip area's left edge.
		slider.setToLeftmostMachine();
		// clipRange.x - clipRange.z / 2 is the clip's left edge in panel space; the leftmost tile
		// at 0 with half-width 100 puts that edge at -100.
		Assert.Equal(-100f, panel.clipRange.x - panel.clipRange.z / 2f, 1);
	}

	[Fact]
	public void C3_HighRollerButtonAddedOnceForVipsAndToggles()
	{
		// With zero VIP points the player is below requiredVipLevel 2, so the grid keeps its three
		// tiles.
		App.Player.VipPonts = 0;
		HighRollerManager manager = new GameObject("HighRoller").AddComponent<HighRollerManager>();
		manager.requiredVipLevel = 2;
		manager.highRollerButtonPrefab = EngineHost.CreatePrefab("HighRollerButton");
		MachineButtonSliderController slider = BuildSlider();
		EngineHost.Frame();
		slider.HandleMachinesPopulated();
		Assert.Equal(3, slider.gridObject.transform.childCount);

		App.Player.VipPonts = 500;
		slider.HandleMachinesPopulated();
		slider.HandleMachinesPopulated();
		// Two calls with enough points still add one button, so the count is 3 + 1 = 4.
		Assert.Equal(4, slider.gridObject.transform.childCount);
		EngineHost.Tap(GameObject.Find("HighRollerButton"));
		Assert.True(manager.isHighRollerEnabled());
		// App.Player is reached statically, so the points are set back to keep later tests from
		// starting as a VIP.
		App.Player.VipPonts = 0;
	}

	[Fact]
	public void C4_TileShownOnlyInsideCameraViewAndRecalculatedOnLayoutChange()
	{
		Camera cam = Cam(0f);
		UISavedLayoutsManager layouts = new GameObject("Layouts").AddComponent<UISavedLayoutsManager>();
		// The 1.5 layout puts the camera at x 0 and the 1 layout at x 1000. Changing the screen to
		// 640 by 640 (aspect 1) is expected to move the camera to 1000.
		layouts.layouts = new[] { Layout(1.5f, cam.transform, 0f), Layout(1f, cam.transform, 1000f) };
		MachineCamHolder holder = new GameObject("Tiles").AddComponent<MachineCamHolder>();
		holder.cameraThatDrawsItems = cam;
		UIPanel near = Tile(holder, 0f);
		UIPanel far = Tile(holder, 1000f);
		EngineHost.Advance(0.3f);
		Assert.Equal(1f, near.alpha);
		Assert.Equal(0f, far.alpha);

		EngineHost.SetScreen(640, 640);
		EngineHost.Frame();
		Assert.Equal(1000f, cam.transform.position.x);
		// The camera moves on the next frame, but the alpha is expected to update only after a
		// short delay, hence the 0.2 s advance.
		Assert.Equal(1f, near.alpha);
		EngineHost.Advance(0.2f);
		Assert.Equal(0f, near.alpha);
		Assert.Equal(1f, far.alpha);
	}

	static UISavedLayoutsManager.SavedLayout Layout(float aspect, Transform target, float x)
	{
		// Each layout moves its targets to the given local positions when its aspect matches the
		// screen.
		UISavedLayoutsManager.SavedLayout layout = new UISavedLayoutsManager.SavedLayout();
		layout.aspect = aspect;
		layout.targets = new[] { target };
		layout.localPositions = new[] { new Vector3(x, 0f, -10f) };
		return layout;
	}

	static UIPanel Tile(MachineCamHolder holder, float x)
	{
		GameObject go = NGUITools.AddChild(holder.gameObject);
		go.transform.localPosition = new Vector3(x, 0f, 0f);
		// The 280 by 280 collider is the tile's area tested against the camera's view.
		go.AddComponent<BoxCollider>().size = new Vector3(280f, 280f, 1f);
		go.SetActive(false);
		MachineOutOfViewAlpha alpha = go.AddComponent<MachineOutOfViewAlpha>();
		alpha.panelToHide = go.AddComponent<UIPanel>();
		// Alpha starts at 0.5 so that both the expected 1 and 0 prove the component changed it.
		alpha.panelToHide.alpha = 0.5f;
		alpha.recalculateOnLayoutChange = true;
		go.SetActive(true);
		return alpha.panelToHide;
	}
}
