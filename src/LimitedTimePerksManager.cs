/*
 * Drives the limited-time offer button. Each logic update fetches the first active timed sale for
 * the current high-roller state, hides the button group when there is none or when it is a VIP
 * perk without high roller, and writes its remaining time to the timer label.
 */
using UnityEngine;
using System;
using System.Linq;

public class LimitedTimePerksManager : FrameSkipper
{
	private const string timeFormat = "{0:00}:{1:00}:{2:00}";
	
	public UILabel timerLabel;
	public GameObject buttonGroup;

	TimedSale firstActiveLTO;

	// Properties
	
	public static int TotalHours
	{
		get { return 3; }
	}

	private static LimitedTimePerksManager _instance;
	public static LimitedTimePerksManager Instance
	{
		get
		{
			if(_instance == null)
			{
				// When no instance exists, this scene search and the warning repeat on every
				// access.
				_instance = GameObject.FindObjectOfType<LimitedTimePerksManager>();
				if(_instance == null)
                    Debug.LogWarning("LimitedTimePerksManager is not present in " + Application.loadedLevelName);
			}
			return _instance;
		}
	}

	protected override void UpdateLogic()
	{
		bool isHighRollerEnabled = MonoSingletonSelfGenerating<FD>.Instance.Execute<HighRollerManager,bool>("isHighRollerEnabled", false);
		
		firstActiveLTO = TimedSalesHandler.Instance.GetFirstActiveLTO(isHighRollerEnabled);
		if (null == firstActiveLTO)
		{
			buttonGroup.SetActive(false);
			return;
		}
		
		if(firstActiveLTO.isVipPerk && !isHighRollerEnabled)
			buttonGroup.SetActive(false);
		else
			buttonGroup.SetActive(true);


		if(timerLabel)
		{
			TimeSpan remainingTime = firstActiveLTO.GetRemainingActiveTime();
			// Only the Hours component is shown, so days are dropped: 1 day 2 h 5 min 9 s reads
			// 02:05:09.
			timerLabel.text = string.Format(timeFormat, remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);
		}
	}

	string FindPurchasePack(string substr)
	{
		foreach(string pack in App.Configuration.storeConfig.purchasePackages)
		{
			if(pack.Contains(substr)) return pack;
		}
		// Null means no configured package name contains the substring.
		return null;

	}
}
