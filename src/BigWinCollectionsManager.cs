using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Big wins collected per machine, saved in PlayerPrefs as "machine:count,machine:count".
/// </summary>
public class BigWinCollectionsManager
{
	public const string PREFS_KEY = "PREFS_BigWinCollectionsData_KEY";

	/// <summary>
	/// Big wins needed for each collection level: 0 to 2 are one to three stars, 3 to 5 one to three
	/// diamonds. The same for every machine.
	/// </summary>
	public static int[] levelAmounts = { 1, 3, 6, 10, 20, 40 };

	static Dictionary<string, int> collected;

	public static Dictionary<string, int> machineNameToCollectedNumber
	{
		get
		{
			if (collected == null)
			{
				reloadData();
			}
			return collected;
		}
	}

	public static void reloadData()
	{
		collected = new Dictionary<string, int>();
		foreach (string entry in PlayerPrefs.GetString(PREFS_KEY, string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = entry.Split(':');
			collected[pair[0]] = int.Parse(pair[1]);
		}
	}

	/// <summary>
	/// The highest level the amount reaches; below the first step it is level 0.
	/// </summary>
	public static int getClosestLevelFromAmount(string machineName, int amount)
	{
		int level = 0;
		while (level + 1 < levelAmounts.Length && amount >= levelAmounts[level + 1])
		{
			level++;
		}
		return level;
	}

	public static void showCollectionInfo(string machineName)
	{
		int amount;
		machineNameToCollectedNumber.TryGetValue(machineName, out amount);
		int level = getClosestLevelFromAmount(machineName, amount);
		string next = level + 1 < levelAmounts.Length ? (levelAmounts[level + 1] - amount) + " more big wins to the next level" : "collection complete";
		Debug.Log("Big win collection of " + machineName + ": " + amount + " collected, level " + level + ", " + next);
	}
}
