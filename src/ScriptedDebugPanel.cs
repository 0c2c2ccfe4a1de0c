/*
 * Builds the debug panel in code: Awake makes the DEBUG button, and its click toggles a
 * ScriptedDebugPanelContent that is created on first open. CreateContent makes each debug part as
 * an inactive child, hands them to the content, runs its generate, then activates the content
 * object. Update writes the frame rate and managed memory into two labels while they are shown,
 * and the FPS and memory toggles persist in PlayerPrefs.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The debug panel: a DEBUG button that opens and closes the tweak panel (ScriptedDebugPanelContent)
/// and the debug windows, HUDs, frame rate and memory readouts that panel shows. The content is
/// made when first opened: added to an inactive object, generated, then shown. Closing only hides
/// its sections, so its HUDs keep refreshing.
/// </summary>
public class ScriptedDebugPanel : MonoBehaviour
{
	/// <summary>
	/// These are PlayerPrefs keys where 1 means shown and anything else, or an absent key, means
	/// hidden.
	/// </summary>
	private const string FPS_KEY = "debug_show_fps_panel";
	private const string MEMORY_KEY = "debug_show_memory_panel";

	private static ScriptedDebugPanel instance;

	public UIAtlas symbolsAtlas;
	public Camera levelCamera;
	public Transform levelSelector;
	public Transform languageSelector;
	public GameObject pauseButton;

	private NiceButton debugButton;
	private ScriptedDebugPanelContent content;
	private UILabel fpsLabel;
	private UILabel memoryLabel;

	public static ScriptedDebugPanel Instance
	{
		get
		{
			if (instance == null)
			{
				// Falls back to a scene search when no panel has set itself yet, and returns null
				// when none exists, which the instantiator uses to avoid making a second panel.
				instance = FindObjectOfType<ScriptedDebugPanel>();
			}
			return instance;
		}
	}

	public static bool showFPSPanel
	{
		get { return PlayerPrefs.GetInt(FPS_KEY, 0) == 1; }
		set { PlayerPrefs.SetInt(FPS_KEY, value ? 1 : 0); }
	}

	public static bool showMemoryPanel
	{
		get { return PlayerPrefs.GetInt(MEMORY_KEY, 0) == 1; }
		set { PlayerPrefs.SetInt(MEMORY_KEY, value ? 1 : 0); }
	}

	public ScriptedDebugPanelContent Content
	{
		get { return content; }
	}

	private void Awake()
	{
		// Set here so Instance needs no search once the panel is awake; the DEBUG button has a
		// fixed size of 140 by 60.
		instance = this;
		debugButton = ScriptedUI.MakeButton(gameObject, "DEBUG", Color.grey, 140f, 60f);
		UIEventListener.Get(debugButton.gameObject).onClick += OnDebugButtonClick;
		SetWhiteListedColor();
	}

	private void Update()
	{
		// Skips frames with a zero unscaled delta so it never divides by zero; for example, a
		// delta of 0.02 s shows FPS 50.
		if (fpsLabel != null && fpsLabel.gameObject.activeInHierarchy && Time.unscaledDeltaTime > 0f)
		{
			fpsLabel.text = "FPS " + (1f / Time.unscaledDeltaTime).ToString("0");
		}
		if (memoryLabel != null && memoryLabel.gameObject.activeInHierarchy)
		{
			// The byte count is divided in integer arithmetic, so 5,500,000 bytes shows MEM 5 MB.
			memoryLabel.text = "MEM " + (GC.GetTotalMemory(false) / 1048576) + " MB";
		}
	}

	public void ShowDebugTweakPanel(bool show)
	{
		// Content is created only on a show, so a hide before the first show does nothing.
		if (show && content == null)
		{
			content = CreateContent();
		}
		if (content != null)
		{
			NGUITools.SetActive(content.SectionsTable.gameObject, show);
		}
	}

	/// <summary>
	/// The DEBUG button is green on a whitelisted (company) device.
	/// </summary>
	public void SetWhiteListedColor()
	{
		debugButton.SetColor(AllowedDevices.CompanyDevice() ? Color.green : Color.grey);
	}

	private void OnDebugButtonClick(GameObject sender)
	{
		// Opens when nothing has been created yet or the sections are hidden, and closes
		// otherwise.
		ShowDebugTweakPanel(content == null || !content.SectionsTable.gameObject.activeSelf);
	}

	private ScriptedDebugPanelContent CreateContent()
	{
		GameObject go = Part("Debug Panel Content");
		go.AddComponent<DateTimeCheat>();
		ScriptedDebugPanelContent c = go.AddComponent<ScriptedDebugPanelContent>();
		c.levelCamera = levelCamera;
		c.levelSelector = levelSelector;
		c.languageSelector = languageSelector;
		c.pauseButton = pauseButton;
		c.OtherDebugsParent = NGUITools.AddChild(gameObject).transform;
		c.OtherDebugsParent.name = "Other Debugs";
		c.debugFPSPanel = Part("Frame Rate").AddComponent<UIPanel>();
		// The FPS and memory labels are kept on this panel for Update, which writes them only
		// while their panel object is active in the hierarchy.
		fpsLabel = NGUITools.AddChild(c.debugFPSPanel.gameObject).AddComponent<UILabel>();
		c.debugMemoryPanel = Part("Memory Use").AddComponent<UIPanel>();
		memoryLabel = NGUITools.AddChild(c.debugMemoryPanel.gameObject).AddComponent<UILabel>();
		c.debugInfoPanel = Part("Debug Info").AddComponent<DebugInfoPanel>();
		c.debugInfoPanel.label = NGUITools.AddChild(c.debugInfoPanel.gameObject).AddComponent<UILabel>();
		c.debugSlotsEngine = Part("Slots Engine").AddComponent<DebugSlotsEngine>();
		c.debugSlotsEngine.label = NGUITools.AddChild(c.debugSlotsEngine.gameObject).AddComponent<UILabel>();
		c.debugLastHit = Part("Last Hit").AddComponent<DebugLastHit>();
		c.debugLastHit.label = NGUITools.AddChild(c.debugLastHit.gameObject).AddComponent<UILabel>();
		c.debugQueuedWindowsPanel = Part("Queued Windows").AddComponent<DebugQueuedWindows>();
		c.debugQueuedWindowsPanel.label = NGUITools.AddChild(c.debugQueuedWindowsPanel.gameObject).AddComponent<UILabel>();
		c.debugCameraEventsPanel = Part("Camera Events").AddComponent<DebugCameraEvents>();
		c.debugRateRecommendPanel = Part("Rate Recommend").AddComponent<DebugRateRecommendPanel>();
		c.debugQueuedTutorialsPanel = Part("Queued Tutorials").AddComponent<DebugTutorialQueueEvents>();
		GameObject exitWindow = Part("Exiting App");
		// exitingAppWindow and exitingAppLabel are non-public instance fields of the content set
		// by reflection; if a field is renamed, GetField returns null and this call throws.
		Inspect(c, "exitingAppWindow", exitWindow);
		Inspect(c, "exitingAppLabel", NGUITools.AddChild(exitWindow).AddComponent<UILabel>());
		c.generate();
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// An inactive child of the panel.
	/// </summary>
	private GameObject Part(string name)
	{
		GameObject go = NGUITools.AddChild(gameObject);
		go.name = name;
		// Parts start inactive, so their components do not run until something activates them.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Fills a serialized private field, as Unity's inspector does for a scene object.
	/// </summary>
	private static void Inspect(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
