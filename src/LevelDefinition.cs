/*
 * Turns one JSON entry into a machine's settings, with a default for each absent field, and
 * converts the text dates and hex colours into DateTime and Color once, at construction.
 * GetSpecialSymbolColor reads the nested specialSymbolColors object on each call and falls back to
 * the caller's colour.
 */
using System;
using System.Globalization;
using pririto.storage;
using UnityEngine;

/// <summary>
/// One machine's settings, read from an entry of Resources/LevelDefinitions.json. Dates are UTC
/// "yyyy-MM-dd" (releaseDate: timed release, expirationDate: limited release); colours "RRGGBB".
/// </summary>
public class LevelDefinition : UnityEngine.Object
{
	public string levelName;
	public SlotMachine.MachineType machineType;
	public string displayName;
	public int unlockLevel;
	public int vipLevel;
	public string releaseDate;
	public DateTime releaseDateTime;
	public string expirationDate;
	public DateTime expirationDateTime;
	public bool isGameEvent;
	public bool progressiveJackPot;
	public decimal jackpotSeed;
	public Color buttons;
	public Color machineLevelColor;
	public Color reelsBG;
	public LevelManager.MiniGame miniGame;
	public bool useSpecialSymbolFX;
	public float symbolScale;
	public int symbolWidth;
	public int symbolHeight;
	JsonDictionary specialSymbolColors;

	public LevelDefinition(JsonDictionary data)
	{
		levelName = data.getString("levelName", string.Empty);
		// Sets the UnityEngine.Object name so it matches levelName.
		name = levelName;
		// Enum.Parse matches names case-sensitively; "ReelsOne" is used when the key is absent.
		machineType = (SlotMachine.MachineType)Enum.Parse(typeof(SlotMachine.MachineType), data.getString("machineType", "ReelsOne"));
		displayName = data.getString("displayName", levelName);
		unlockLevel = data.getInt("unlockLevel", 1);
		vipLevel = data.getInt("vipLevel", 0);
		releaseDate = data.getString("releaseDate", null);
		releaseDateTime = ParseDate(releaseDate);
		expirationDate = data.getString("expirationDate", null);
		expirationDateTime = ParseDate(expirationDate);
		isGameEvent = data.getBool("isGameEvent");
		progressiveJackPot = data.getBool("progressiveJackPot");
		jackpotSeed = data.getDecimal("jackpotSeed", 0);
		buttons = ParseColor(data.getString("buttons", "FFFFFF"));
		machineLevelColor = ParseColor(data.getString("machineLevelColor", "FFFFFF"));
		reelsBG = ParseColor(data.getString("reelsBG", "FFFFFF"));
		miniGame = (LevelManager.MiniGame)Enum.Parse(typeof(LevelManager.MiniGame), data.getString("miniGame", "None"));
		useSpecialSymbolFX = data.getBool("useSpecialSymbolFX");
		symbolScale = (float)data.getDecimal("symbolScale", 1);
		symbolWidth = data.getInt("symbolWidth", 1);
		symbolHeight = data.getInt("symbolHeight", 1);
		// A missing or non-object value becomes an empty table, so GetSpecialSymbolColor never has
		// to test for null.
		specialSymbolColors = data.getJsonDictionary("specialSymbolColors") ?? new JsonDictionary(null);
	}

	/// <summary>
	/// The machine's glow colour for a special symbol ("bo", "wi", "sc", "jp"), else the default.
	/// </summary>
	public Color GetSpecialSymbolColor(string symbol, Color defaultColor)
	{
		string hex = specialSymbolColors.getString(symbol, null);
		// A non-string value is turned into text by getString before the hex parse.
		return hex == null ? defaultColor : ParseColor(hex);
	}

	static DateTime ParseDate(string date)
	{
		if (string.IsNullOrEmpty(date))
		{
			// MinValue stands for no date; callers test the date string, not this value, before
			// comparing.
			return DateTime.MinValue;
		}
		// The date is read as midnight UTC and kept in UTC, so comparing it with a UTC time needs
		// no zone shift, and an expirationDate counts as reached from the start of that day.
		return DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
	}

	static Color ParseColor(string hex)
	{
		int rgb = int.Parse(hex, NumberStyles.HexNumber);
		// Red, green and blue are the top, middle and low bytes: "FF8000" gives 1, 128/255 (about
		// 0.5) and 0, with alpha 1.
		return new Color((rgb >> 16 & 0xff) / 255f, (rgb >> 8 & 0xff) / 255f, (rgb & 0xff) / 255f);
	}

	public override string ToString()
	{
		return string.Format("[LevelDefinition {0}] unlockLevel={1}, vipLevel={2}, releaseDate={3}, expirationDate={4}, isGameEvent={5}, progressiveJackPot={6}",
			levelName, unlockLevel, vipLevel, releaseDate, expirationDate, isGameEvent, progressiveJackPot);
	}
}
