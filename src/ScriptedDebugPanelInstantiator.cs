using UnityEngine;

/// <summary>
/// Put in each scene: creates the debug panel with the scene's objects it works on, unless the
/// panel was dismissed until the app restarts.
/// </summary>
public class ScriptedDebugPanelInstantiator : MonoBehaviour
{
	private static bool dontShow;

	public UIAtlas symbolsAtlas;
	public Camera levelCamera;
	public Transform levelSelector;
	public Transform languageSelector;
	public GameObject pauseButton;

	public static void SetDontShow(bool value)
	{
		dontShow = value;
	}

	private void Start()
	{
		if (dontShow || ScriptedDebugPanel.Instance != null)
		{
			return;
		}
		ScriptedDebugPanel panel = new GameObject("Scripted Debug Panel").AddComponent<ScriptedDebugPanel>();
		panel.symbolsAtlas = symbolsAtlas;
		panel.levelCamera = levelCamera;
		panel.levelSelector = levelSelector;
		panel.languageSelector = languageSelector;
		panel.pauseButton = pauseButton;
	}
}
