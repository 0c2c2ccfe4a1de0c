/*
 * Keeps its object hidden: Awake and every display update deactivate it.
 */
using UnityEngine;

public class AddToCalendarButton : MachineDisplay
{
	new void Awake()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		NGUITools.SetActive(this.gameObject, false);
	}
}
