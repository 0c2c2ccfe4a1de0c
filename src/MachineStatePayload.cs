/*
 * Bundles a machine's lock state with its new flag for display components.
 */
using System;

[Serializable]
public class MachineStatePayload
{
	public MachineLockedInfo LockedState;
	
	public bool IsNew;
	public string machineDisplayName;
	public MachineStatePayload(MachineLockedInfo lockedState, bool isNew) 
	{
		LockedState = lockedState;
		IsNew = isNew;
	}
	
	public override string ToString ()
	{
		// LockedState must be non-null here, or this throws.
		return string.Format("[MachineStatePayload] IsNew={0}, LockedState={1}", IsNew, LockedState.ToString());
	}

}
