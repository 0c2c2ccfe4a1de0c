using UnityEngine;

/// <summary>
/// One piece of a lobby machine tile. Under a MachineDisplayRoot it shows the root's machine; on
/// its own it shows machineName and gets only the button state from MachineStateManager_03.
/// </summary>
public abstract class MachineDisplay : MonoBehaviour
{
	public string machineName;
	[HideInInspector]
	public MachineDisplayRoot displayRoot;

	/// <summary>
	/// Subclasses that hide this get their root when the root refreshes them.
	/// </summary>
	protected void Awake()
	{
		displayRoot = NGUITools.FindInParents<MachineDisplayRoot>(gameObject);
	}

	public abstract void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition);

	public virtual void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
	}

	public virtual void softUpdate(MachineStateManager_03.MachineButtonState state)
	{
	}
}
