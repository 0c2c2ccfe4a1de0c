// Stands in for the game's reel engine: it keeps the machine, the bet level and the debug panel's
// spin cheats, but plays no spins: SampleSpins only counts, and the last-spin figures stay "-".
using UnityEngine;

/// <summary>
/// Runs the current level's machine; holds its bet level.
/// </summary>
public class SlotsEngine : MonoSingletonSelfGenerating<SlotsEngine>
{
	SlotMachine _machine;
	LevelDefinition machineLevel;

	/// <summary>
	/// Made anew for each level that becomes current.
	/// </summary>
	public SlotMachine machine
	{
		get
		{
			if (_machine == null || machineLevel != LevelManager.CurrentLevel)
			{
				machineLevel = LevelManager.CurrentLevel;
				SlotMachine.MachineType type = machineLevel != null ? machineLevel.machineType : SlotMachine.MachineType.ReelsOne;
				_machine = type == SlotMachine.MachineType.BlazingFactory ? new BlazingFactorySlotMachine() : new SlotMachine(type);
			}
			return _machine;
		}
	}

	// The debug panel's spin cheats (with debugForceFixed the reels would stop on debugFixedResults,
	// null for a free reel). Kept for the panel: this engine plays no spins.
	public bool debugForceFreespin { get; set; }
	public bool debugForceMinigame { get; set; }
	public bool debugForceScatter { get; set; }
	public bool debugForceJackpot { get; set; }
	public bool debugGuaranteeJackpotSymbols { get; set; }
	public bool debugGetBigWins { get; set; }
	public bool debugForceRubies { get; set; }
	public bool debugForceLoss { get; set; }
	public bool debugForceFixed { get; set; }
	public string[] debugFixedResults { get; set; }

	// The last spin's figures, for the debug panel's breakdown HUD.
	public string debugStartBalance = "-";
	public string debugSpinCost = "-";
	public string debugBetLevel = "-";
	public string debugTotalPayout = "-";
	public string debugEndBalance = "-";

	/// <summary>
	/// Plays count spins off the record to sample the machine's payout; this engine has no reel
	/// maths, so the count is only added to the machine's sample and logged.
	/// </summary>
	public void SampleSpins(int count)
	{
		machine.sampledSpins += count;
		Debug.Log("SlotsEngine: sampling " + count + " plays (" + machine.sampledSpins + " sampled)");
	}

	public void IncrementBet()
	{
		SetBetLevel(machine.betLevel + 1);
	}

	public void DecrementBet()
	{
		SetBetLevel(machine.betLevel - 1);
	}

	/// <summary>
	/// Clamps to the machine's bet levels.
	/// </summary>
	public void SetBetLevel(int level)
	{
		machine.betLevel = Mathf.Clamp(level, 0, machine.betMultipliers.Length - 1);
		Debug.Log("SlotsEngine: bet level " + machine.betLevel + ", play price " + machine.currentPlayPrice);
	}
}
