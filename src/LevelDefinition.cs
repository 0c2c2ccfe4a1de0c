using System;
using System.Globalization;
using pririto.storage;
using UnityEngine;

/// <summary>
/// One machine's settings, read from an entry of Resources/LevelDefinitions.json; colours "RRGGBB".
/// </summary>
public class LevelDefinition : UnityEngine.Object
{
	public string levelName;
	public SlotMachine.MachineType machineType;
	public LevelManager.MiniGame miniGame;
	public bool useSpecialSymbolFX;
	public float symbolScale;
	public int symbolWidth;
	public int symbolHeight;
	JsonDictionary specialSymbolColors;

	public LevelDefinition(JsonDictionary data)
	{
		levelName = data.getString("levelName", string.Empty);
		name = levelName;
		machineType = (SlotMachine.MachineType)Enum.Parse(typeof(SlotMachine.MachineType), data.getString("machineType", "ReelsOne"));
		miniGame = (LevelManager.MiniGame)Enum.Parse(typeof(LevelManager.MiniGame), data.getString("miniGame", "None"));
		useSpecialSymbolFX = data.getBool("useSpecialSymbolFX");
		symbolScale = (float)data.getDecimal("symbolScale", 1);
		symbolWidth = data.getInt("symbolWidth", 1);
		symbolHeight = data.getInt("symbolHeight", 1);
		specialSymbolColors = data.getJsonDictionary("specialSymbolColors") ?? new JsonDictionary(null);
	}

	/// <summary>
	/// The machine's glow colour for a special symbol ("bo", "wi", "sc", "jp"), else the default.
	/// </summary>
	public Color GetSpecialSymbolColor(string symbol, Color defaultColor)
	{
		string hex = specialSymbolColors.getString(symbol, null);
		return hex == null ? defaultColor : ParseColor(hex);
	}

	static Color ParseColor(string hex)
	{
		int rgb = int.Parse(hex, NumberStyles.HexNumber);
		return new Color((rgb >> 16 & 0xff) / 255f, (rgb >> 8 & 0xff) / 255f, (rgb & 0xff) / 255f);
	}
}
