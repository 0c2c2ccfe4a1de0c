/*
 * Keeps a MachineEntry per machine name, each filled by Evaluate from the machine's
 * LevelDefinition, the player's VIP and player levels and the time from
 * DateTimeCheat.GetSimulatedUTCDateTime. A full refresh runs at Start and on the next Update after
 * an OnDataReady post; a soft refresh runs every softUpdateInterval seconds. Each refresh
 * re-evaluates the cached entries, then hands state to each MachineDisplayRoot tile found in the
 * scene and to each MachineDisplay under no tile. A tap on a playable tile comes back through
 * HandleUnlockedMachineClicked, which marks the entry Downloading while LevelManager loads the
 * machine scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works out every lobby machine's locked state and button state and pushes them to the tiles.
/// </summary>
public class MachineStateManager_03 : MonoSingleton<MachineStateManager_03>
{
	public enum MachineButtonState
	{
		available,
		lockedLevel,
		lockedCommingSoon,
		locked,
		vipAvailable,
		vipLocked,
		vipEarlyAccessAvailable,
		vipEarlyAccessLocked,
		freePreview,
		limitedTimeEventAvailable,
	}

	public Camera viewingCamera;
	[Tooltip("Seconds between soft updates (labels and timers; a changed state gets a full update).")]
	public float softUpdateInterval = 60f;

	/// <summary>
	/// Filled on demand by GetAMachineForLevel and never emptied here, so each refresh re-evaluates
	/// every machine ever asked for.
	/// </summary>
	Dictionary<string, MachineEntry> machines = new Dictionary<string, MachineEntry>();
	bool checkPending = false;

	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLTOPurchased");
		OnCheckMachineButtonStates();
		// The first soft pass runs one interval after Start, since the full check has just run.
		InvokeRepeating("SoftCheckMachineButtonStates", softUpdateInterval, softUpdateInterval);
	}

	/// <summary>
	/// Any number of data-ready posts in one frame make one refresh on the next.
	/// </summary>
	void OnDataReady()
	{
		checkPending = true;
	}

	/// <summary>
	/// A granted limited time offer resets the tiles' jackpots.
	/// </summary>
	void OnLTOPurchased()
	{
		foreach (MachineDisplayRoot tile in FindObjectsOfType<MachineDisplayRoot>())
		{
			tile.UpdateMachineDisplays(UpdateCondition.LTOPurchased);
		}
	}

	void Update()
	{
		if (checkPending)
		{
			// Cleared before the check, so a post made during it queues one more refresh.
			checkPending = false;
			OnCheckMachineButtonStates();
		}
	}

	public static bool IsPlayable(MachineButtonState state)
	{
		return state == MachineButtonState.available || state == MachineButtonState.vipAvailable ||
			state == MachineButtonState.vipEarlyAccessAvailable || state == MachineButtonState.freePreview ||
			state == MachineButtonState.limitedTimeEventAvailable;
	}

	public MachineEntry GetAMachineForLevel(string levelName)
	{
		MachineEntry machine;
		if (!machines.TryGetValue(levelName, out machine))
		{
			machine = new MachineEntry(levelName);
			machines[levelName] = machine;
			// A new entry is evaluated at once, so callers never get it without a state.
			Evaluate(machine);
		}
		return machine;
	}

	public void OnCheckMachineButtonStates()
	{
		PushStates(false);
	}

	void SoftCheckMachineButtonStates()
	{
		PushStates(true);
	}

	void PushStates(bool soft)
	{
		foreach (MachineEntry machine in machines.Values)
		{
			// Re-evaluating first lets time-based states such as coming soon and expiry move on
			// even in soft passes.
			Evaluate(machine);
		}
		foreach (MachineDisplayRoot tile in FindObjectsOfType<MachineDisplayRoot>())
		{
			MachineEntry machine = GetAMachineForLevel(tile.MachineName);
			// A tile whose button state changed gets a full update even on a soft pass, e.g. a
			// machine going from lockedCommingSoon to available.
			tile.SetState(machine.State, machine.ButtonState, soft && tile.ButtonState == machine.ButtonState);
		}
		foreach (MachineDisplay display in FindObjectsOfType<MachineDisplay>())
		{
			if (NGUITools.FindInParents<MachineDisplayRoot>(display.gameObject) != null)
			{
				// Displays under a tile were already reached through that tile's SetState.
				continue;
			}
			MachineButtonState state = GetAMachineForLevel(display.machineName).ButtonState;
			if (soft)
			{
				display.softUpdate(state);
			}
			else
			{
				display.onUpdate(state);
			}
		}
	}

	/// <summary>
	/// Order of the button state: VIP early access, coming soon, expired, VIP room, free preview of
	/// a new level-locked machine, level lock, game event, available.
	/// </summary>
	void Evaluate(MachineEntry machine)
	{
		string name = machine.levelName;
		LevelDefinition level = LevelManager.getLevelDefinition(name);
		MachineLockedInfo info = new MachineLockedInfo();
		if (level == null)
		{
			info.GenerallyLocked = true;
			machine.State = new MachineStatePayload(info, false);
			machine.ButtonState = MachineButtonState.locked;
			return;
		}
		int vipLevel = DefaultHandler<VipHandler>.Instance.GetVIPLevel();
		info.UnlockLevel = level.unlockLevel;
		info.ReleaseDate = level.releaseDate;
		info.TimedRelease = !string.IsNullOrEmpty(level.releaseDate);
		info.ComingSoon = LevelManager.isMachineComingsoon(name);
		info.ExpirationDate = level.expirationDate;
		info.LimitedRelease = !string.IsNullOrEmpty(level.expirationDate);
		info.IsExpired = info.LimitedRelease && DateTimeCheat.GetSimulatedUTCDateTime() >= level.expirationDateTime;
		// True when the machine needs a higher VIP level than the player has, e.g. vipLevel 3
		// against VIP 2.
		info.GenerallyLocked = level.vipLevel > vipLevel;
		// Receives the coming-soon result just computed, so ComingSoon must be set before this
		// call.
		MachineVIPEarlyUnlock.UpdateLockedData(name, info.ComingSoon, level.releaseDate);
		info.VipEarlyUnlocked = MachineVIPEarlyUnlock.isVIPEarlyUnlocked(name);
		info.NewTemporaryUnlocked(name);
		bool isNew = LevelManager.isMachineNew(level);
		machine.State = new MachineStatePayload(info, isNew);
		machine.State.machineDisplayName = level.displayName;

		if (info.VipEarlyUnlocked)
		{
			machine.ButtonState = vipLevel >= MachineVIPEarlyUnlock.vipLevelRequired ? MachineButtonState.vipEarlyAccessAvailable : MachineButtonState.vipEarlyAccessLocked;
		}
		else if (info.ComingSoon)
		{
			machine.ButtonState = MachineButtonState.lockedCommingSoon;
		}
		else if (info.IsExpired)
		{
			machine.ButtonState = MachineButtonState.locked;
		}
		else if (level.vipLevel > 0)
		{
			machine.ButtonState = info.GenerallyLocked ? MachineButtonState.vipLocked : MachineButtonState.vipAvailable;
		}
		else if (isNew && info.UnlockLevel > App.Player.level && !MachineNewTemporaryUnlock.isTemporaryTimeExpired(name))
		{
			// Example: a new machine with unlockLevel 20 is playable for a level 12 player as a
			// preview until its temporary time expires, and then reaches the level-lock test.
			machine.ButtonState = MachineButtonState.freePreview;
		}
		else if (info.IsLocked())
		{
			machine.ButtonState = MachineButtonState.lockedLevel;
		}
		else
		{
			machine.ButtonState = level.isGameEvent ? MachineButtonState.limitedTimeEventAvailable : MachineButtonState.available;
		}
	}

	/// <summary>
	/// Enters a playable machine through LevelManager; taps on it are ignored until it has loaded.
	/// </summary>
	public IEnumerator HandleUnlockedMachineClicked(string levelName)
	{
		MachineEntry machine = GetAMachineForLevel(levelName);
		if (machine.Downloading)
		{
			yield break;
		}
		// Set before loading so DoClick and repeated calls ignore taps; cleared after the same
		// delay LevelManager waits before loading the scene.
		machine.Downloading = true;
		Debug.Log("Entering machine " + levelName);
		LevelManager.Instance.SetCurrentLevel(levelName, true);
		yield return new WaitForSeconds(LevelManager.Instance.loadLevelDelay);
		machine.Downloading = false;
	}
}
