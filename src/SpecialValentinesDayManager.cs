/*
 * Shows a seasonal gift popup and handles collecting the gift. On each "OnServerSync"
 * notification, it hooks the collect button and opens the popup when the local date matches the
 * stored day and the player's SeasonGift is at most 1. Collecting is ignored once
 * "OnLevelLoadingSoon" has arrived; otherwise it marks the gift taken, saves, asks the server
 * handler to flush and reveals the gift panel.
 */
using System;
using UnityEngine;
using P31RestKit;

public class SpecialValentinesDayManager : MonoBehaviour
{
	public GameObject valentinesDayPopup;
	public UIButton collectButton;
	public UIPanel giftPanel;
	
	DateTime valentinesDay = new DateTime(2014, 02, 14, 6,0,0, DateTimeKind.Local); 

	bool levelIsLoading = false;
	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerSync");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
	}
	
	void OnServerSync()
	{
		if (collectButton != null)
			UIEventListener.Get(collectButton.gameObject).onClick += onCollectClicked;

		// Year, day and month are compared one by one against the local clock, and the time of day
		// is ignored.
		if(valentinesDay.Year == DateTime.Now.Year)
		if(valentinesDay.Day == DateTime.Now.Day)
		if(valentinesDay.Month == DateTime.Now.Month)
		if(App.Player.Properties.SeasonGift <= 1)
		OtherWindowsManager.Instance.ShowWindow(valentinesDayPopup);

	}
	
	void onCollectClicked(GameObject sender)
	{
		if(!levelIsLoading)
		{
		// The value 2 fails the "<= 1" test in OnServerSync, so the popup does not open again
		// after collection.
		App.Player.Properties.SeasonGift = 2;
		App.Player.SaveState();
		DefaultHandler<ServerHandler>.Instance.RequestDataFlush();
		NGUITools.SetActive(giftPanel.gameObject, true);
		}

	}
	
	
	
	void OnLevelLoadingSoon()
	{
		levelIsLoading = true;
	}
}
