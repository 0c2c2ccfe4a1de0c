// Stands in for the Blazing Factory machine's reel tables and its PARS/RTP sheet: how many of each
// symbol each reel strip holds, and the cycle, hits and pay of a plain three-of-a-kind line from
// those counts. The real machine's paytable and features are not here.
using System.Collections.Generic;
using UnityEngine;

public class BlazingSymbol
{
	public string symbol { get; private set; }
	public decimal pay { get; private set; }

	public BlazingSymbol(string symbol, decimal pay)
	{
		this.symbol = symbol;
		this.pay = pay;
	}
}

// One reel strip as counts of each symbol (never below zero).
public class BlazingReel
{
	readonly Dictionary<BlazingSymbol, int> counts = new Dictionary<BlazingSymbol, int>();
	public List<BlazingSymbol> strip = new List<BlazingSymbol>();

	public int count(BlazingSymbol symbol)
	{
		int n;
		return counts.TryGetValue(symbol, out n) ? n : 0;
	}

	public void inc(BlazingSymbol symbol) { counts[symbol] = count(symbol) + 1; }
	public void dec(BlazingSymbol symbol) { counts[symbol] = Mathf.Max(0, count(symbol) - 1); }
}

public class BlazingFactorySlotMachine : SlotMachine
{
	public Dictionary<string, BlazingSymbol> blazingSymbols { get; private set; }
	public List<BlazingReel> blazingReels { get; private set; }
	public int totalCycle { get; private set; }
	public int totalHitCycle { get; private set; }
	public decimal totalRTP { get; private set; }

	public BlazingFactorySlotMachine() : base(MachineType.BlazingFactory)
	{
		numberOfReels = 3;
		blazingSymbols = new Dictionary<string, BlazingSymbol>();
		blazingReels = new List<BlazingReel>();
		int[] startCounts = { 2, 5, 8, 10 };
		string[] names = { "7", "bar", "cherry", "blank" };
		decimal[] pays = { 100, 20, 5, 0 };
		for (int i = 0; i < names.Length; i++)
		{
			blazingSymbols[names[i]] = new BlazingSymbol(names[i], pays[i]);
		}
		for (int r = 0; r < numberOfReels; r++)
		{
			BlazingReel reel = new BlazingReel();
			for (int i = 0; i < names.Length; i++)
			{
				for (int n = 0; n < startCounts[i]; n++)
				{
					reel.inc(blazingSymbols[names[i]]);
				}
			}
			blazingReels.Add(reel);
		}
		regenerateReels();
	}

	// Lays each reel's strip out again from its counts.
	public void regenerateReels()
	{
		foreach (BlazingReel reel in blazingReels)
		{
			reel.strip.Clear();
			foreach (BlazingSymbol sym in blazingSymbols.Values)
			{
				for (int n = 0; n < reel.count(sym); n++)
				{
					reel.strip.Add(sym);
				}
			}
		}
	}

	// Cycle: every stop combination; a hit: the same paying symbol on every reel.
	public void CalcAndPrintRTP(bool print)
	{
		totalCycle = 1;
		foreach (BlazingReel reel in blazingReels)
		{
			totalCycle *= reel.strip.Count;
		}
		totalHitCycle = 0;
		totalRTP = 0;
		foreach (BlazingSymbol sym in blazingSymbols.Values)
		{
			int hits = sym.pay > 0 ? 1 : 0;
			foreach (BlazingReel reel in blazingReels)
			{
				hits *= reel.count(sym);
			}
			totalHitCycle += hits;
			totalRTP += hits * sym.pay;
			if (print)
			{
				Debug.Log("PARS " + sym.symbol + ": hits " + hits + ", pays " + hits * sym.pay);
			}
		}
		if (print)
		{
			Debug.Log("PARS cycle " + totalCycle + ", hits " + totalHitCycle + ", RTP " + perc(totalRTP, totalCycle));
		}
	}

	public string perc(decimal a, decimal b)
	{
		return b == 0 ? "-" : (a / b * 100).ToString("0.00") + "%";
	}

	public string div(decimal a, decimal b)
	{
		return b == 0 ? "-" : (a / b).ToString("0.00");
	}
}
