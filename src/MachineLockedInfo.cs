/*
 * Holds a machine's lock flags and dates and reduces them to one locked verdict. IsLocked reads a
 * cached temporary-unlock flag that only NewTemporaryUnlocked sets, so that method must run first
 * for the flag to count.
 */
using System;

[Serializable]
public class MachineLockedInfo
{
	public bool ComingSoon = false;
	public bool TimedRelease = false;
	public string ReleaseDate = null;
	public bool IsExpired = false;
	public bool LimitedRelease = false;
	public string ExpirationDate = null;
	public bool DownloadOnly = false;
	public bool Downloaded = false;
	public int UnlockLevel;
	public bool GenerallyLocked = false;
	public bool VipEarlyUnlocked = false; // VIP level early access
	/// <summary>
	/// Read by IsLocked; stays false until NewTemporaryUnlocked runs.
	/// </summary>
	private bool newTemporaryUnlocked = false;

	public bool NewTemporaryUnlocked(string levelName)
	{

		newTemporaryUnlocked = MachineNewTemporaryUnlock.isNewTemporaryUnlocked(levelName);

		return newTemporaryUnlocked;
	}

	/// <summary>
	/// Download, expiry and general lock win first; VIP early access or a temporary unlock then
	/// override coming-soon and level gates. Example: UnlockLevel 10 at player level 5 locks unless
	/// an override is set.
	/// </summary>
	public bool IsLocked ()
	{
		if (DownloadOnly && !Downloaded) { return true; }
		if(IsExpired) { return true; }
		if(GenerallyLocked) { return true; }
		if(VipEarlyUnlocked) { return false; }
		if (newTemporaryUnlocked) { return false; }
		if(ComingSoon) { return true; }
		if(UnlockLevel > App.Player.level) { return true; }
		
		return false;
	}
	
	public override string ToString ()
	{
		return string.Format("[MachineLockedInfo] ComingSoon={0}, TimedRelease={1}, ReleaseDate={2}, IsExpired={3}, LimitedRelease={4}, " +
			              "ExpirationDate={5}, DownloadOnly={6}, Downloaded={7}, UnlockLevel={8},",
			              ComingSoon, TimedRelease, ReleaseDate, IsExpired, LimitedRelease, ExpirationDate,
			              DownloadOnly, Downloaded, UnlockLevel);
	}

}
