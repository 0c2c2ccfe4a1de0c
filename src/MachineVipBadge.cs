/*
 * Shows VIP badge parts for a machine button by its button state; onUpdate hides every part first,
 * then turns on the subset the state needs, and softUpdate just delegates to it.
 */
using UnityEngine;

public class MachineVipBadge : MachineDisplay {

	public GameObject playNowLabel;
	public GameObject vipLevel3Label;
	public GameObject vipTextLabel;
	public GameObject vipLockSprite;
	public GameObject vipLevelValueLabel;



	void hideAll()
	{
		playNowLabel.SetActive(false);
		vipLevel3Label.SetActive(false);
		vipTextLabel.SetActive(false);
		vipLockSprite.SetActive(false);
		vipLevelValueLabel.SetActive(false);
	}

	public override void UpdateDisplay (MachineStatePayload machineInfo, UpdateCondition condition)
	{

	}

	public override void softUpdate(MachineStateManager_03.MachineButtonState state)
	{
		onUpdate(state);
	}

	public override void onUpdate (MachineStateManager_03.MachineButtonState state)
	{
		hideAll();

		// Any state outside these three cases leaves all parts hidden; both early-access states
		// show the same three parts.
		switch (state)
		{
		case MachineStateManager_03.MachineButtonState.vipAvailable:

			vipLevelValueLabel.SetActive(true);
			vipTextLabel.SetActive(true);
	
			break;

		case MachineStateManager_03.MachineButtonState.vipLocked:

			vipLockSprite.SetActive(true);
			vipTextLabel.SetActive(true);

			break;

		case MachineStateManager_03.MachineButtonState.vipEarlyAccessLocked:
		case MachineStateManager_03.MachineButtonState.vipEarlyAccessAvailable:


			playNowLabel.SetActive(true);
			vipLevel3Label.SetActive(true);
			vipTextLabel.SetActive(true);


			break;
		}
	}
}
