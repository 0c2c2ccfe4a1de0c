/*
 * Shows or hides its object from a machine's lock state, testing VIP early access, then temporary
 * unlock, then the neither case, before falling back to IsLocked; the first rule that applies
 * wins.
 */
using UnityEngine;

public class ToggleBasedOnMachineLocked : MachineDisplay {

	public 	bool inverse 									= true;
	public 	bool hideIfVIPEarlyAccess						= true;
	public 	bool hideIfTemporarilyUnlocked					= true;
	public 	bool showIfNeitherVipOrTemporary				= false;
	public 	bool showIfBelowVIPLevelAndEearlyAccess 		= false;

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition) {
		if (machineInfo.LockedState.VipEarlyUnlocked) {
			// Example: VIP level 2 below the required 3 shows the object.
			if (showIfBelowVIPLevelAndEearlyAccess && DefaultHandler<VipHandler>.Instance.GetVIPLevel() < MachineVIPEarlyUnlock.vipLevelRequired) {
				NGUITools.SetActive(gameObject, true);
				return;
			} else if (hideIfVIPEarlyAccess) {
				NGUITools.SetActive(gameObject, false);
				return;
			}
		}

		if (hideIfTemporarilyUnlocked && machineInfo.LockedState.NewTemporaryUnlocked(displayRoot.MachineName)) {
			NGUITools.SetActive(gameObject, false);
			return;
		}

		if (showIfNeitherVipOrTemporary && (!machineInfo.LockedState.VipEarlyUnlocked && !machineInfo.LockedState.NewTemporaryUnlocked(displayRoot.MachineName))) {
			NGUITools.SetActive(gameObject, true);
			return;
		}

		// IsLocked uses the temporary flag cached by the calls above; with default inverse,
		// unlocked means shown.
		bool locked = machineInfo.LockedState.IsLocked();
		NGUITools.SetActive(gameObject, inverse ? !locked : locked);
	}
}
