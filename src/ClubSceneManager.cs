/*
 * Drives club syncing from the scene: the first data-ready notification starts a sync, and the
 * frame skipper then resyncs in the lobby once five minutes have passed. Each sync result updates
 * the synced flag and may queue the daily report.
 */
using UnityEngine;

public class ClubSceneManager : MonoBehaviour
{
	private bool clubsSynched = false;
  
	void Awake()
	{
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnClubSyncResponse");

        // UpdateClubs is hooked only once, to the FrameSkipper on this object.
        if(frameSkipper == null)
        {
            frameSkipper = GetComponent<FrameSkipper>();

            frameSkipper.updateLogic += UpdateClubs;
        }
	}


	public void OnDataReady(Notification notification) {
		if (!FeatureLocker.FeatureExists (FeatureLocker.FEATURE_CLUBS) || !FeatureLocker.IsFeatureUnlocked (FeatureLocker.FEATURE_CLUBS, Settings.BUILD_TYPE)) {
			return;
		}
		if (!clubsSynched) {
			ClubManager.Instance.sync ();
			clubsSynched = true;
		}
	}

    private bool isLobby
    {
        // Any scene whose name contains "menu" counts as the lobby.
        get { return Application.loadedLevelName.ToLower().Contains("menu"); }
    }

    private FrameSkipper frameSkipper;

    public void UpdateClubs()
    {
        if (!clubsSynched || !isLobby)
        {
            return;
        }
		if ((System.DateTime.UtcNow - ClubManager.Instance.syncTime).TotalMinutes > ClubManager.TimeBetweenUpdateClubs)
        {
			ClubManager.Instance.sync ();
        }
    }

    public void OnClubSyncResponse(Notification notification = null)
    {
        bool success = false;
        if (notification != null && notification.data != null && notification.data.Contains("success"))
        {
            success = (bool)notification.data["success"];
        }
        // A failed sync clears the flag, which stops lobby resyncs and lets the next data-ready
        // notification try again.
        clubsSynched = success;

        if (success && !ClubManager.UserIsClubsNoob && ClubManager.hasRolledOver)
        {
			// Shown only after a rollover for a returning user, with a 2.7 second delay.
			AsyncExecution.Instance.Async(ShowClubsReport, 2.7f);
        }
    }

    private void ShowClubsReport() {
		ConnectionlessPopupManager.EnableWindow<UIClubsDailyReport>(ConnectionlessPopupManager.E_ClubsDailyReport, true);
    }
}
