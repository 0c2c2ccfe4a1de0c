/*
 * On click, makes the display root's machine, or else its own machineName, the current level and
 * shows transition info; an empty name does nothing.
 */
using UnityEngine;


public class MachineInfoButton : MachineDisplay
{
	
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// override!!
	}

	void OnClick()
	{
		string selectedLevel = string.Empty;
		if (this.displayRoot != null)
		{
			selectedLevel = displayRoot.MachineName;
		}
		else
		{
			selectedLevel = machineName;
		}
		
		if (string.IsNullOrEmpty(selectedLevel))
		{
			return;
		}
		
		LevelManager.Instance.SetCurrentLevel(selectedLevel, false);
		TransitionUI.Instance.ShowTransitionInfo();
	}

}
