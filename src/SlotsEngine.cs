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
				_machine = new SlotMachine(machineLevel != null ? machineLevel.machineType : SlotMachine.MachineType.ReelsOne);
			}
			return _machine;
		}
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
