// Stands in for the game's reel machine: its type, symbols and bet levels are kept, but it plays no
// spins, so nothing fills debugBreakdown and sampling only counts the plays.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The machine being played: its type, reels, symbols and bet levels. A bet level's price is its
/// multiplier times betBaseMult.
/// </summary>
public class SlotMachine
{
	public enum MachineType
	{
		ReelsOne, Stacked, BlazingSevens, FiveStar, Knight, Pyramid, Starburst, AtlantisCity, BirthdayParty,
		Plato, Werewolf, Werewolf2, Casino, Chicken, FortunateWheel, WaysOne, MysteryStacks, FlamingPhoenix,
		GoldenDragon, WealthGod, SuperWoman, BlazingFactory, TheFruit, ThunderBuffalo
	}

	public enum SpinType
	{
		NORMAL,
		FREESPIN
	}

	public const string SYMBOL_WILD = "wi";
	public const string SYMBOL_SCATTER = "sc";
	public const string SYMBOL_SPECIAL = "bo";
	public const string SYMBOL_FREESPIN = "fs";
	public const string SYMBOL_JACKPOT = "jp";
	public const string SYMBOL_XP = "xp";

	public MachineType type;
	public SpinType spinType = SpinType.NORMAL;
	public int numberOfReels = 5;
	public decimal betBaseMult = 100;
	public decimal[] betMultipliers = { 1, 2, 5, 10, 25, 50, 100 };
	public int betLevel;
	public List<string> lineSymbols = new List<string> { "h1", "h2", "h3", "l1", "l2", "l3", "l4" };
	public List<string> specialSymbols = new List<string> { SYMBOL_WILD, SYMBOL_SCATTER, SYMBOL_SPECIAL, SYMBOL_JACKPOT, SYMBOL_XP };

	/// <summary>
	/// Spins played off the record by SlotsEngine.SampleSpins since the last ResetSampling.
	/// </summary>
	public int sampledSpins;
	public string debugBreakdown = string.Empty;

	public SlotMachine(MachineType type)
	{
		this.type = type;
		// These machines have free spins, landed by the free spin symbol.
		if (type == MachineType.TheFruit || type == MachineType.ThunderBuffalo)
		{
			specialSymbols.Add(SYMBOL_FREESPIN);
		}
	}

	public decimal currentPlayPrice
	{
		get { return GetPlayPrice(betLevel); }
	}

	public decimal GetPlayPrice(int level)
	{
		return betMultipliers[level] * betBaseMult;
	}

	public IEnumerable<string> allSymbols
	{
		get
		{
			List<string> all = new List<string>(lineSymbols);
			all.AddRange(specialSymbols);
			return all;
		}
	}

	public bool IsLineSymbol(string symbol)
	{
		return lineSymbols.Contains(symbol);
	}

	public bool IsWild(string symbol)
	{
		return symbol == SYMBOL_WILD;
	}

	/// <summary>
	/// What lands free spins on this machine; empty when it has none.
	/// </summary>
	public string freespinSymbolInfo
	{
		get { return IsSymbolAvailable(SYMBOL_FREESPIN) ? "Get Free Spins (" + SYMBOL_FREESPIN + ")" : string.Empty; }
	}

	/// <summary>
	/// What starts the mini game on this machine; empty when it has none.
	/// </summary>
	public string minigameSymbolInfo
	{
		get { return IsSymbolAvailable(SYMBOL_SPECIAL) ? "Get the Bonus Game (" + SYMBOL_SPECIAL + ")" : string.Empty; }
	}

	public void ResetSampling()
	{
		sampledSpins = 0;
		Debug.Log("SlotMachine: sample data cleared");
	}

	public bool IsSymbolAvailable(string symbol)
	{
		return lineSymbols.Contains(symbol) || specialSymbols.Contains(symbol);
	}
}
