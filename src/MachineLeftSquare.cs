/*
 * Shows one of two child sprites by button state: the unlocked sprite for a free preview, the
 * locked sprite for either locked state, and neither for any other state.
 */
using UnityEngine;

public class MachineLeftSquare : MachineDisplay
{
	public GameObject unlockedSprite;
	public GameObject lockedSprite;

	void hideAll()
	{
		unlockedSprite.SetActive(false);
		lockedSprite.SetActive(false);
	}


	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
	}

	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		// Clearing both first means at most one sprite is active after any state change.
		hideAll();
		switch (state)
		{
		case MachineStateManager_03.MachineButtonState.freePreview:
			unlockedSprite.SetActive(true);
			break;
		case MachineStateManager_03.MachineButtonState.lockedCommingSoon:
		case MachineStateManager_03.MachineButtonState.lockedLevel:
			lockedSprite.SetActive(true);
			break;
		}
	}
}
