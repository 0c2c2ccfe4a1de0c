/// <summary>
/// MachineStateManager_03's record of one machine: its worked-out state and whether it is being
/// fetched for play (taps are ignored meanwhile).
/// </summary>
public class MachineEntry
{
	public string levelName;
	public MachineStatePayload State;
	public MachineStateManager_03.MachineButtonState ButtonState;
	public bool Downloading;

	public MachineEntry(string levelName)
	{
		this.levelName = levelName;
	}
}
