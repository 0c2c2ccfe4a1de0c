using UnityEngine;

/// <summary>
/// Each machine's level, saved in PlayerPrefs (starting at 1), and the extra bonus a level pays.
/// </summary>
public class MachineLeveling : MonoBehaviour
{
	public decimal firstLevelBonus = 1000;
	public decimal bonusPerLevel = 500;

	public int getMachineLevel(string machineName)
	{
		return PlayerPrefs.GetInt("MachineLevel_" + machineName, 1);
	}

	/// <summary>
	/// Grows by bonusPerLevel a level; levels below 1 pay nothing.
	/// </summary>
	public decimal getExtraBonusAtLev(int level)
	{
		return level < 1 ? 0 : firstLevelBonus + bonusPerLevel * (level - 1);
	}
}
