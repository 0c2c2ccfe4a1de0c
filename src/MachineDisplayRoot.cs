using UnityEngine;

/// <summary>
/// A lobby machine tile: holds its machine's name and state and refreshes the MachineDisplays
/// below it.
/// </summary>
public class MachineDisplayRoot : MonoBehaviour
{
	[SerializeField]
	string machineName;
	public MachineStatePayload MachineState = new MachineStatePayload(new MachineLockedInfo(), false);
	public MachineStateManager_03.MachineButtonState ButtonState = MachineStateManager_03.MachineButtonState.lockedCommingSoon;

	public string MachineName
	{
		get { return machineName; }
		set { machineName = value; }
	}

	MachineDisplay[] Displays()
	{
		MachineDisplay[] displays = GetComponentsInChildren<MachineDisplay>(true);
		foreach (MachineDisplay display in displays)
		{
			display.displayRoot = this;
			display.machineName = machineName;
		}
		return displays;
	}

	/// <summary>
	/// A full update refreshes every display and then gives it the button state; a soft one only
	/// passes the (unchanged) button state on for labels and timers.
	/// </summary>
	public void SetState(MachineStatePayload state, MachineStateManager_03.MachineButtonState buttonState, bool soft)
	{
		MachineState = state;
		ButtonState = buttonState;
		if (!soft)
		{
			UpdateMachineDisplays(UpdateCondition.OnDefault);
		}
		foreach (MachineDisplay display in Displays())
		{
			if (soft)
			{
				display.softUpdate(buttonState);
			}
			else
			{
				display.onUpdate(buttonState);
			}
		}
	}

	public void UpdateMachineDisplays(UpdateCondition condition)
	{
		foreach (MachineDisplay display in Displays())
		{
			display.UpdateDisplay(MachineState, condition);
		}
	}

	/// <summary>
	/// A playable machine pushes the other tiles aside and is entered; a locked one tells its
	/// displays and children (OnLockedClicked).
	/// </summary>
	public void DoClick()
	{
		MachineStateManager_03 manager = MonoSingleton<MachineStateManager_03>.Instance;
		if (manager.GetAMachineForLevel(machineName).Downloading)
		{
			return;
		}
		if (!MachineStateManager_03.IsPlayable(ButtonState))
		{
			Debug.Log("Locked machine " + machineName + " tapped (" + ButtonState + ")");
			UpdateMachineDisplays(UpdateCondition.OnClickedLocked);
			BroadcastMessage("OnLockedClicked", SendMessageOptions.DontRequireReceiver);
			return;
		}
		foreach (MachineDisplayRoot tile in FindObjectsOfType<MachineDisplayRoot>())
		{
			if (tile != this)
			{
				tile.UpdateMachineDisplays(UpdateCondition.OnOtherClicked);
			}
		}
		manager.StartCoroutine(manager.HandleUnlockedMachineClicked(machineName));
	}
}
