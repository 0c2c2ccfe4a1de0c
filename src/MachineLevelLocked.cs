/*
 * Shows an overlay with the unlock level while the player's level is below a machine's unlock
 * level. Once that stops being true, the overlay hides after a delay. State updates only refresh
 * the label text, while payload updates decide visibility and remember the previous lock result
 * between calls.
 */
using UnityEngine;

public class MachineLevelLocked : MachineDisplay
{
	[SerializeField]
	private UILabel levelLabel;

	[SerializeField] GameObject[] hideIfComingSoonAndNotLevelLocked;
	private bool wasLevelLocked;
	[SerializeField]
	float unlockTimeBeforeDisable = 1f;

	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		if (state == MachineStateManager_03.MachineButtonState.vipLocked)
		{
			// Any vipLocked state shows this fixed text instead of a level looked up by machine
			// name.
			levelLabel.text = "3";
		}
		else
		{
			var levelDef = LevelManager.getLevelDefinition(machineName);
			if (levelDef)
			{
				levelLabel.text = levelDef.unlockLevel.ToString();
			}
		}
	}
	
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		var isLocked = machineInfo.LockedState.UnlockLevel > App.Player.level;

		// Only the change from locked to unlocked schedules the delayed hide. Returning here
		// leaves the overlay visible for unlockTimeBeforeDisable seconds (1 by default) before
		// Disable runs.
		if (wasLevelLocked && !isLocked)
		{
			Invoke("Disable", unlockTimeBeforeDisable);
			wasLevelLocked = isLocked;
			return;
		}

		if (!Application.isPlaying)
		{
			Debug.LogWarning("App.Player.level: " + App.Player.level + " UnlockLevel: " + machineInfo.LockedState.UnlockLevel  + " " + isLocked );
		}

		NGUITools.SetActive(gameObject, isLocked);
		
		
		if (null != levelLabel)
		{
			levelLabel.text = machineInfo.LockedState.UnlockLevel.ToString();
		}

		wasLevelLocked = isLocked;
	}

	void Disable()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
