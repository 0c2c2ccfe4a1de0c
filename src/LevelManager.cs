/*
 * Loads every LevelDefinition from the JSON array in Resources on first use and keeps them keyed
 * by levelName for the static lookups. The new and coming-soon tests compare a definition's
 * releaseDateTime with DateTimeCheat.GetSimulatedUTCDateTime. SetCurrentLevel records the chosen
 * definition in CurrentLevel and can start a coroutine that loads the machine scene after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using pririto.storage;
using UnityEngine;

/// <summary>
/// Knows every machine's LevelDefinition (src/Resources/LevelDefinitions.json), which machine is
/// current, and enters a machine by loading the machine scene.
/// </summary>
public class LevelManager : MonoSingletonSelfGenerating<LevelManager>
{
	public enum MiniGame
	{
		None,
		Catch,
		Hunt,
		Luck,
		Match,
		Scratch,
		Stairway,
		Tap,
		Wheel,
	}

	public const string DATA_PATH = "LevelDefinitions";
	public static double newMachineDays = 14;

	static Dictionary<string, LevelDefinition> levels;

	public float loadLevelDelay = 1f;
	public string machineSceneName = "SlotMachine";

	public static LevelDefinition CurrentLevel { get; private set; }

	public static LevelDefinition getLevelDefinition(string machineName)
	{
		if (levels == null)
		{
			LoadDefinitions();
		}
		LevelDefinition level = null;
		if (machineName != null)
		{
			// A null key would make TryGetValue throw, hence the test; an unknown name gives null.
			levels.TryGetValue(machineName, out level);
		}
		return level;
	}

	public static List<string> getLevelNames()
	{
		if (levels == null)
		{
			LoadDefinitions();
		}
		// A copy, so callers can change the list without touching the table.
		return new List<string>(levels.Keys);
	}

	static void LoadDefinitions()
	{
		// Set before the load, so a missing file leaves an empty table that is not loaded again.
		levels = new Dictionary<string, LevelDefinition>();
		TextAsset data = Resources.Load<TextAsset>(DATA_PATH);
		if (data == null)
		{
			Debug.LogError("LevelManager: no level definitions at Resources/" + DATA_PATH);
			return;
		}
		foreach (object entry in (List<object>)Json.Deserialize(data.text))
		{
			LevelDefinition level = new LevelDefinition(new JsonDictionary((Dictionary<string, object>)entry));
			// A later entry with the same levelName replaces the earlier one.
			levels[level.levelName] = level;
		}
	}

	/// <summary>
	/// New: released (timed release) within the last newMachineDays days.
	/// </summary>
	public static bool isMachineNew(LevelDefinition level)
	{
		if (level == null || string.IsNullOrEmpty(level.releaseDate))
		{
			return false;
		}
		double daysOut = (DateTimeCheat.GetSimulatedUTCDateTime() - level.releaseDateTime).TotalDays;
		// A release 3.5 days ago gives 3.5, which is new; a future release gives a negative count,
		// which counts as coming soon instead.
		return daysOut >= 0 && daysOut < newMachineDays;
	}

	public static bool isMachineNew(string machineName)
	{
		return isMachineNew(getLevelDefinition(machineName));
	}

	public static bool isMachineComingsoon(string machineName)
	{
		LevelDefinition level = getLevelDefinition(machineName);
		return level != null && !string.IsNullOrEmpty(level.releaseDate) && DateTimeCheat.GetSimulatedUTCDateTime() < level.releaseDateTime;
	}

	/// <summary>
	/// Makes the machine current; with loadLevel the machine scene loads after loadLevelDelay.
	/// </summary>
	public void SetCurrentLevel(string levelName, bool loadLevel)
	{
		LevelDefinition level = getLevelDefinition(levelName);
		if (level == null)
		{
			// An unknown name leaves CurrentLevel and the scene as they were.
			D.LogClientError("LevelManager: no LevelDefinition for " + levelName);
			return;
		}
		CurrentLevel = level;
		if (loadLevel)
		{
			StartCoroutine(LoadMachineScene());
		}
	}

	IEnumerator LoadMachineScene()
	{
		yield return new WaitForSeconds(loadLevelDelay);
		Application.LoadLevel(machineSceneName);
	}
}
