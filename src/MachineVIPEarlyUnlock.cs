/*
 * Keeps a static name-to-release-date map, shared by every instance, of coming-soon machines
 * inside the VIP early-access window, and shows this badge when the lock state has
 * VipEarlyUnlocked set. Awake, UpdateLockedData and UpdateDisplay do nothing when the current game
 * is tET.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MachineVIPEarlyUnlock : MachineDisplay {

	/// <summary>
	/// Window in days, compared against whole days in UpdateLockedData.
	/// </summary>
	public static double vipEarlyAccessTime				= 14;
	public static int vipLevelRequired					= 3;
	public static Dictionary<string, DateTime> vipEarlyUnlocked = new Dictionary<string, DateTime>();
	
	public UILabel vipLevelRequirementLabel;
	public UILabel releaseDateLabel;
	bool thisMachineChecked = false;

	void Awake(){
		if (GlobalGameNames.currentGame == GlobalGameNames.GameNames.tET){		//	this game is disabled for tet
			return;
		}

		vipLevelRequirementLabel.text = vipLevelRequired.ToString();
	}
	
	public static void UpdateLockedData(string MachineName, bool comingSoon, string releaseDate){

		if ( GlobalGameNames.currentGame == GlobalGameNames.GameNames.tET ){		//	this game is disabled for tet
			return;
		}

		if (comingSoon && !string.IsNullOrEmpty(releaseDate)){
			// Throws FormatException if the string does not parse.
			DateTime convertedReleaseDate = DateTime.Parse(releaseDate);
			// Whole-day gap from the simulated UTC date: a release 10 days out is added, 20 days
			// out removed, and past dates give a negative gap that also qualifies.
			TimeSpan timeUntilRelease = convertedReleaseDate.Date.Subtract(DateTimeCheat.GetSimulatedUTCDateTime().Date);
			if (timeUntilRelease.Days <= vipEarlyAccessTime){
				// An existing entry keeps its first stored date.
				if (!vipEarlyUnlocked.ContainsKey(MachineName)){
					vipEarlyUnlocked.Add(MachineName, convertedReleaseDate);
				}
			} else {
				RemoveVIPEarlyAccess(MachineName);
			}
		} else {
			RemoveVIPEarlyAccess(MachineName);
		}
	}
		
	public override void UpdateDisplay (MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (GlobalGameNames.currentGame == GlobalGameNames.GameNames.tET)		//	this game is disabled for tet
		{
			return;
		}

		if (releaseDateLabel != null){
			releaseDateLabel.text = machineInfo.LockedState.ReleaseDate;
		}
		NGUITools.SetActive(gameObject, machineInfo.LockedState.VipEarlyUnlocked);
	}
	
	private static void RemoveVIPEarlyAccess(string MachineName) {
		if (vipEarlyUnlocked.ContainsKey(MachineName)) {
			vipEarlyUnlocked.Remove(MachineName);
		}
	}
		
	public static bool isVIPEarlyUnlocked(string machineName) {
		return vipEarlyUnlocked.ContainsKey(machineName) ? true : false;
	}
}
