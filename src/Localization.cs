using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's text table: "key = text" lines in Resources/localization.txt ("\n" in a text is a
/// line break; lines starting with // are comments). A missing key gives the caller's fallback, or
/// the key itself when there is none.
/// </summary>
public class Localization
{
	private static Dictionary<string, string> table;

	public static string Localize(string key, string fallback = null, bool logMissing = true)
	{
		if (table == null)
		{
			table = Load();
		}
		string text;
		if (key != null && table.TryGetValue(key, out text))
		{
			return text;
		}
		if (logMissing)
		{
			Debug.LogWarning("Localization: missing key '" + key + "'");
		}
		return fallback ?? key;
	}

	private static Dictionary<string, string> Load()
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("localization");
		if (asset == null)
		{
			Debug.LogError("Localization: Resources/localization.txt not found");
			return result;
		}
		foreach (string rawLine in asset.text.Split('\n'))
		{
			string line = rawLine.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("//") || eq <= 0)
			{
				continue;
			}
			result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return result;
	}
}
