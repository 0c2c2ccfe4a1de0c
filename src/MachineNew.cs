/*
 * Shows a badge only for timed-release machines that the level manager reports as new. Outside
 * play mode, a timed machine whose release date parses and lies in the last fourteen days also
 * counts as new.
 */
using UnityEngine;
using System;


public class MachineNew : MachineDisplay
{
	
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// Machines without a timed release stay hidden here, and for timed ones the branch below
		// overrides this result.
		NGUITools.SetActive(gameObject, machineInfo.LockedState.TimedRelease);

		if (machineInfo.LockedState.TimedRelease)
		{
			LevelDefinition levelDef = LevelManager.getLevelDefinition(displayRoot.MachineName);

			if (LevelManager.isMachineNew(levelDef) || EditorTestSaysIsNew(machineInfo.LockedState))
			{
				NGUITools.SetActive(gameObject, true);
			}
			else
			{
				NGUITools.SetActive(gameObject, false);
			}
		}
	}

	bool EditorTestSaysIsNew(MachineLockedInfo lockedState)
	{
		if (Application.isPlaying)
		{
			return false;
		}

		DateTime result;

		// Try to parse the date
		if(DateTime.TryParse(lockedState.ReleaseDate, out result))
		{
			TimeSpan span = result.Subtract(DateTimeCheat.Now);
			double hours = span.TotalHours;
			// Hours must lie between -336 and 0. A release 3 days ago gives -72 and counts as new,
			// while a future date gives a positive value and does not.
			if(hours > -14*24 && hours < 0)
			{
				return true;
			}
			return false;
		}

		return false;
	}
}
