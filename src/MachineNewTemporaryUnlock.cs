/*
 * Gives a new, level-locked machine a two-day temporary unlock with a visible countdown. Each
 * machine's start time lives in a static dictionary shared by all instances and persisted to
 * PlayerPrefs. The first state or payload update of an instance loads saved data once, records a
 * start time if none exists, and attaches a FrameSkipper whose callback refreshes the countdown.
 * At zero the callback detaches itself, then hides the display or asks the state manager to
 * recheck button states. Timing uses the simulated UTC clock from DateTimeCheat.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class MachineNewTemporaryUnlock : MachineDisplay
{

	/// <summary>
	/// Start times are written and parsed with this exact invariant-culture pattern, so changing it
	/// makes already saved values fail ParseExact.
	/// </summary>
	private const string FMT = "yyyy-MM-dd HH:mm:ss.fff";

	/// <summary>
	/// Keys are machine names, and values are the UTC moment each temporary unlock began.
	/// </summary>
	static public Dictionary<string, DateTime> machineNameToTemporaryTestTime = new Dictionary<string, DateTime>();
	public const string PREFS_machineNameToTemporaryTestTime_Key = "PREFS_machineNameToTemporaryTestTime_Key";
	/// <summary>
	/// Makes loadDataFromPrefs merge saved data only once per run, since a second pass would Add
	/// keys already present.
	/// </summary>
	static bool dataLoaded = false;


	/// <summary>
	/// Unlock length in days. TimeSpan construction truncates it to int, while the expiry check
	/// compares fractional days.
	/// </summary>
	static double temporaryFreeTime = 2; //days

	public UILabel newUnlockedForLabel;
	public UILabel unlockedTime;
	/// <summary>
	/// Limits the setup in onUpdate and UpdateDisplay to one run per instance.
	/// </summary>
	bool thisMachineChecked = false;
	DateTime startedTime;
	TimeSpan currTimeSpan;
	TimeSpan oneSecond = new TimeSpan(0,0,1);
	FrameSkipper frameSkipper;

	void Awake()
	{
		if (newUnlockedForLabel)
		{
			newUnlockedForLabel.text = "[FFFFFF]" + "NEW!".Localize("NEW!") + "[-] " + "tempUnlock_unlockFor".Localize("UNLOCKED FOR");
		}
	}

	void OnDestroy()
	{
		// Detaching the callback and cancelling the polling invoke keeps neither running after
		// this object is destroyed.
		if (frameSkipper != null)
		{
			frameSkipper.updateLogic -= slowUpdate;
		}
		CancelInvoke("waitForCarouselReady");
	}



	static void loadDataFromPrefs()
	{
		if (dataLoaded)
		{
			return;
		}

		dataLoaded = true;

		string stringFromPrefs = PlayerPrefs.GetString(PREFS_machineNameToTemporaryTestTime_Key, string.Empty);

		if (stringFromPrefs == string.Empty)
		{
			return;
		}

		// Saved text is name,time,name,time, with a trailing comma. RemoveEmptyEntries drops the
		// empty piece after that comma, so even indices hold names and each next odd index holds
		// its time.
		string[] keyValuePair = stringFromPrefs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

		
		DateTime dt;
		for (int i = 0; i < keyValuePair.Length; i += 2)
		{

			dt = DateTime.ParseExact(keyValuePair[i + 1], FMT, CultureInfo.InvariantCulture);
			machineNameToTemporaryTestTime.Add(keyValuePair[i], dt);
		}
	}

	void saveDataToPrefs()
	{
		string dataToSave = string.Empty;
		foreach (var keyPair in machineNameToTemporaryTestTime)
		{
			// Rebuilds the whole string from the dictionary on each save, in the pair format
			// loadDataFromPrefs reads back.
			dataToSave += keyPair.Key  + "," + keyPair.Value.ToString(FMT) + ",";
		}

		PlayerPrefs.SetString(PREFS_machineNameToTemporaryTestTime_Key, dataToSave);

		PlayerPrefs.Save();
	}

	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		// Only a free-preview state in play mode starts the countdown, and only once per instance.
		if (state == MachineStateManager_03.MachineButtonState.freePreview && !thisMachineChecked && Application.isPlaying)
		{
			thisMachineChecked = true;
			loadDataFromPrefs();


			if (machineNameToTemporaryTestTime.ContainsKey(machineName))
			{
				startedTime = machineNameToTemporaryTestTime[machineName];
				// Remaining time is the unlock length minus time since the start. A start 30 hours
				// ago gives 48 − 30 = 18 hours, shown as 0 : 18 : 0 : 0.
				currTimeSpan = new TimeSpan((int)temporaryFreeTime, 0, 0, 0) - DateTimeCheat.GetSimulatedUTCDateTime().Subtract(startedTime);
				unlockedTime.text = currTimeSpan.Days + " : " + currTimeSpan.Hours + " : " + currTimeSpan.Minutes + " : " + currTimeSpan.Seconds;
			}
			else
			{
				// A machine seen for the first time starts counting now and is saved at once, so
				// the start survives a restart.
				machineNameToTemporaryTestTime.Add(machineName, DateTimeCheat.GetSimulatedUTCDateTime());
				startedTime = DateTimeCheat.GetSimulatedUTCDateTime();
				saveDataToPrefs();
			}

			// Adding the FrameSkipper only once prevents slowUpdate from being subscribed twice.
			if (frameSkipper == null)
			{
				frameSkipper = gameObject.AddComponent<FrameSkipper>();
				frameSkipper.updateLogic += slowUpdate;
			}
		}
	}


	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (!thisMachineChecked && Application.isPlaying)
		{
			this.thisMachineChecked = true;
			loadDataFromPrefs();

			checkDataAndUpdate(machineInfo, condition);
		}
	}
		
	private void checkDataAndUpdate(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		var isLevelLocked = machineInfo.LockedState.UnlockLevel > App.Player.level;

		bool LevelDesignerSaysImNew = LevelManager.isMachineNew(displayRoot.MachineName) || EditorTestSaysIsNew(machineInfo.LockedState.ReleaseDate);
		bool MachineIsComingSoon = LevelManager.isMachineComingsoon(displayRoot.MachineName);
		bool TemporaryTimeExpired = isTemporaryTimeExpired(displayRoot.MachineName);

		// When the machine is no longer locked, its record is removed and saved, so a later visit
		// through this path records a fresh start time.
		if (machineNameToTemporaryTestTime.ContainsKey(displayRoot.MachineName))
		{
			if (!machineInfo.LockedState.IsLocked())
			{
				machineNameToTemporaryTestTime.Remove(displayRoot.MachineName);
				saveDataToPrefs();
			}
		}


		//new machines that are level locked and not comming soon and not currently temporary unlocked but not expired yet
		if (LevelDesignerSaysImNew && isLevelLocked && !MachineIsComingSoon && !TemporaryTimeExpired)
		{
			NGUITools.SetActive(gameObject, true);
			if (machineNameToTemporaryTestTime.ContainsKey(displayRoot.MachineName))
			{
				startedTime = machineNameToTemporaryTestTime[displayRoot.MachineName];
				currTimeSpan = new TimeSpan((int)temporaryFreeTime, 0, 0, 0) - DateTimeCheat.GetSimulatedUTCDateTime().Subtract(startedTime);
			}
			else
			{
				machineNameToTemporaryTestTime.Add(displayRoot.MachineName, DateTimeCheat.GetSimulatedUTCDateTime());
				startedTime = DateTimeCheat.GetSimulatedUTCDateTime();
				saveDataToPrefs();
			}

			// Recomputed after both branches, so the countdown is right whether the start time was
			// loaded or just recorded.
			currTimeSpan = new TimeSpan((int)temporaryFreeTime, 0, 0, 0) - DateTimeCheat.GetSimulatedUTCDateTime().Subtract(startedTime);
			unlockedTime.text = currTimeSpan.Days + " : " + currTimeSpan.Hours + " : " + currTimeSpan.Minutes + " : " + currTimeSpan.Seconds;

			if (frameSkipper == null)
			{
				frameSkipper = gameObject.AddComponent<FrameSkipper>();
				frameSkipper.updateLogic += slowUpdate;
			}
			unlockMachine(false);
		}
		else
		{
			lockMachine();
		}

	}


	void unlockMachine(bool doCenterOnItem)
	{
		NGUITools.SetActive(gameObject, true);
		// Refreshes every display under the root with the OnClickedLocked condition.
		displayRoot.UpdateMachineDisplays(UpdateCondition.OnClickedLocked);

		if (doCenterOnItem)
		{
			// Polls every 0.2 seconds until the carousel is ready, and waitForCarouselReady
			// cancels the repeat itself.
			InvokeRepeating("waitForCarouselReady", 0, .2f);
		}

	}

	void waitForCarouselReady()
	{
		if ( ! CarouselRecycler.Instance().IsReady )
			return;

		CancelInvoke("waitForCarouselReady");
		CarouselRecycler.Instance().ForceExistingNodeToLeftSideSpot(displayRoot.gameObject);
	}

	void slowUpdate()
	{
		currTimeSpan = new TimeSpan((int)temporaryFreeTime, 0, 0, 0) - DateTimeCheat.GetSimulatedUTCDateTime().Subtract(startedTime);
		// Positive remaining time keeps counting and re-shows a deactivated display. Zero or
		// negative time ends the countdown.
		if (currTimeSpan.TotalSeconds > 0)
		{

			// Hours, minutes and seconds are padded to two digits here, unlike the first text set
			// in onUpdate and checkDataAndUpdate.
			unlockedTime.text = currTimeSpan.Days + " : " + string.Format("{0:00}", currTimeSpan.Hours) + " : " + string.Format("{0:00}", currTimeSpan.Minutes) + " : " + string.Format("{0:00}", currTimeSpan.Seconds);
			if (displayRoot && !gameObject.activeInHierarchy)
			{
				unlockMachine(false);
			}
		}
		else
		{
			if (frameSkipper)
			{
				// Removing both the subscription and the component stops slowUpdate for good after
				// expiry.
				frameSkipper.updateLogic -= slowUpdate;
				Destroy(frameSkipper);
			}
			lockMachine();
		}
	}


	void lockMachine()
	{

		// With a display root, only this object is hidden; otherwise the state manager, if one
		// exists, recomputes button states. OnDataReady is posted in both cases.
		if (displayRoot)
		{
			NGUITools.SetActive(gameObject, false);
		}
		else if (MachineStateManager_03.Instance != null)
		{
			MachineStateManager_03.Instance.OnCheckMachineButtonStates();
		}

		NotificationCenter.DefaultCenter.PostNotification(null, "OnDataReady");
	}

	public static bool isTemporaryTimeExpired(string machineName)
	{
		loadDataFromPrefs();

		if (machineNameToTemporaryTestTime.ContainsKey(machineName))
		{

			// Elapsed time is measured in days against temporaryFreeTime, so 1.5 days is not
			// expired and 2 or more is. A machine with no record never counts as expired.
			double totalHours = DateTimeCheat.GetSimulatedUTCDateTime().Subtract(machineNameToTemporaryTestTime[machineName]).TotalDays;

			if (totalHours < temporaryFreeTime)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		return false;
	}

	public static bool EditorTestSaysIsNew(string releaseDateString)
	{
		if (Application.isPlaying)
		{
			return false;
		}

		DateTime newMachineReleaseDate;

		// Try to parse the date
		if (DateTime.TryParse(releaseDateString, out newMachineReleaseDate))
		{
			// span.Days truncates toward zero, so a release 20 hours ago gives 0 and is not new.
			// Only releases 1 to 13 whole days in the past pass.
			TimeSpan span = newMachineReleaseDate.Subtract(DateTimeCheat.GetSimulatedUTCDateTime());
			int days = span.Days;
			if (days > -14 && days < 0)
			{
				return true;
			}
		}
		return false;
	}


	public static bool isNewTemporaryUnlocked(string machineName)
	{

		// Returns false for every machine name.
		return false;
	}
}
