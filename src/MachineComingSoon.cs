/*
 * Shows a coming-soon badge only for locked, coming-soon machines that aren't temporarily or
 * VIP-early unlocked. It fills its release label either with the level's date text or with a
 * weekday or day-count countdown.
 */
using UnityEngine;
using System;

public class MachineComingSoon : MachineDisplay
{

	public UILabel releaseDateLabel;
	public UILabel availableLabel;
	public bool showActualDate = true;

	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		UpdateReleaseDateLabel();
	}

	public override void softUpdate(MachineStateManager_03.MachineButtonState state)
	{
		UpdateReleaseDateLabel();
	}

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (null != releaseDateLabel)
		{
			UpdateReleaseDateLabel();
		}

		if (MachineNewTemporaryUnlock.isNewTemporaryUnlocked(this.displayRoot.MachineName) || MachineVIPEarlyUnlock.isVIPEarlyUnlocked(this.displayRoot.MachineName))
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}

		// Active exactly when the payload's locked state marks it as coming soon.
		NGUITools.SetActive(gameObject, machineInfo.LockedState.ComingSoon);
	}

	private void UpdateReleaseDateLabel(MachineLockedInfo lockedState = null)
	{
		if (showActualDate)
		{
			if (null != lockedState)
			{
				releaseDateLabel.text = lockedState.ReleaseDate;
			}
			else
			{
				LevelDefinition level = LevelManager.getLevelDefinition(machineName);
				if (level)
				{
					releaseDateLabel.text = level.releaseDate;
				}
			}
		}
		else
		{
			LevelDefinition level = LevelManager.getLevelDefinition(machineName);
			DateTime releaseTime = DateTime.MinValue;
			if (level)
			{
				releaseTime = level.releaseDateTime;
			}
			// Whole-day difference between release date and simulated UTC today; a missing level
			// leaves DateTime.MinValue, giving a large negative count.
			TimeSpan difference = releaseTime.Date.Subtract(DateTimeCheat.GetSimulatedUTCDateTime().Date);
			int differenceDays = difference.Days;

			// Within a week, or already past, shows AVAILABLE plus the weekday, looked up as e.g.
			// monday_upper with MONDAY as fallback.
			if (differenceDays <= 7)
			{
				if (availableLabel)
				{
					availableLabel.text = Localization.Localize("available_upper", "AVAILABLE");
				}
				releaseDateLabel.text = Localization.Localize(string.Format("{0}_upper", releaseTime.DayOfWeek.ToString().ToLower()), releaseTime.DayOfWeek.ToString().ToUpper());
			}
			else
			{
				// Further out shows AVAILABLE IN and a count, e.g. release ten days ahead reads 10
				// DAYS.
				if (availableLabel)
				{
					availableLabel.text = Localization.Localize("available_in_upper", "AVAILABLE IN");
				}

				if (differenceDays > 1)
				{
					releaseDateLabel.text = string.Format(Localization.Localize("num_days_upper", "{0} DAYS"), differenceDays.ToString());
				}
				else
				{
					releaseDateLabel.text = string.Format(Localization.Localize("num_day_upper", "{0} DAY"), "1");
				}
			}
		}
	}
}
