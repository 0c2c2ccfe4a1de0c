using System.Collections.Generic;

/// <summary>
/// The progressive jackpots of all machines, one per machine and mode (high roller pots are
/// highRollerMultiplier times the seed).
/// </summary>
public class JackPots
{
	public static decimal highRollerMultiplier = 10;
	static Dictionary<string, ProgressiveJackpot> jackpots = new Dictionary<string, ProgressiveJackpot>();

	public static ProgressiveJackpot GetJackpotFromLevelName(string levelName, decimal jackpotSeed, bool highRoller)
	{
		string key = highRoller ? levelName + "/highRoller" : levelName;
		ProgressiveJackpot jackpot;
		if (!jackpots.TryGetValue(key, out jackpot))
		{
			jackpot = new ProgressiveJackpot(highRoller ? jackpotSeed * highRollerMultiplier : jackpotSeed);
			jackpots[key] = jackpot;
		}
		return jackpot;
	}
}
