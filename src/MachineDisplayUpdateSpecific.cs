/// <summary>
/// A MachineDisplay that only reacts to plain refreshes, through DoUpdateDisplay.
/// </summary>
public class MachineDisplayUpdateSpecific : MachineDisplay
{
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (condition == UpdateCondition.OnDefault)
		{
			DoUpdateDisplay(machineInfo);
		}
	}

	public virtual void DoUpdateDisplay(MachineStatePayload machineInfo)
	{
		NGUITools.SetActive(gameObject, true);
	}
}
