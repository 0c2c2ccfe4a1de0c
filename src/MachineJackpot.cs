/*
 * Shows a machine's progressive jackpot. Display updates bind the level's jackpot to the UIJackpot
 * or remove the object for machines without one, and onUpdate or turning high-roller mode off
 * rebinds it from machineName.
 */
using UnityEngine;

public class MachineJackpot : MachineDisplay
{

	[SerializeField]
	private UIJackpot uiJackPot;
	public JackPotLevelsUIController potLevelUI;

	private void Awake()
	{
		MonoSingletonSelfGenerating<FD>.Instance.AddListener<HighRollerManager, bool>("toggleHighRollerMode", onHighRollerToggle);
	}

	private void OnDestroy()
	{
	}

	void onHighRollerToggle(bool highRollerEnabled)
	{
		// Only the switch back from high-roller mode rebinds; turning it on leaves the display
		// alone.
		if (highRollerEnabled == false)
		{
			initJackpotWithThisMachinesValues();
		}
	}

	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		initJackpotWithThisMachinesValues();
	}

	private void initJackpotWithThisMachinesValues()
	{
		LevelDefinition levelDef = LevelManager.getLevelDefinition(machineName); 
		
		// A machine name with no level definition leaves the display unchanged.
		if (levelDef == null)
		{
			return;
		}

		ProgressiveJackpot shownJackpot = JackPots.GetJackpotFromLevelName(levelDef.levelName, levelDef.jackpotSeed, false);
		if (uiJackPot != null)
		{
			uiJackPot.jackPot = shownJackpot;
			uiJackPot.Init();
		}
		if (potLevelUI != null)
		{
			potLevelUI.refreshUI(-1); // passing -1 to the method just updates based on the current machine
		}
	}

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// An LTO purchase resets the shown total first, then the normal binding below still runs.
		if (condition == UpdateCondition.LTOPurchased)
		{
			UpdateJackpotValueWithLTO();
		}

		LevelDefinition levelDef = LevelManager.getLevelDefinition(this.displayRoot.MachineName); // The levelDef says if this machine has a progressive jackpot
		bool hasProgressiveJackpot = levelDef.progressiveJackPot;

		if (hasProgressiveJackpot)
		{
			ProgressiveJackpot shownJackpot = JackPots.GetJackpotFromLevelName(levelDef.levelName, levelDef.jackpotSeed, false);
			if (uiJackPot != null)
			{
				uiJackPot.jackPot = shownJackpot;
				uiJackPot.Init();
			}
		}
		else
		{
			// In play mode a machine without a progressive jackpot loses this object; in the
			// editor it is only deactivated below.
			if (Application.isPlaying)
			{
				NGUITools.Destroy(this.gameObject);
				return;
			}
		}
		
		NGUITools.SetActive(this.gameObject, hasProgressiveJackpot);
	}

	private void UpdateJackpotValueWithLTO()
	{
		if (uiJackPot != null)
		{
			uiJackPot.ResetTotal();
		}
	}

}
