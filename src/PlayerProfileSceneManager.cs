/*
 * Keeps the local player's profile fetched: the first data-ready notification requests it, the
 * frame-skipper tick requests it again in the lobby scene once
 * SocialManager.TimeBetweenUpdateProfile minutes have passed, and a server import clears social
 * data and forces a refetch. Each response sets the synced flag from its success and, on success,
 * takes the profile's LastUpdate as the new sync time.
 */
using System;
using UnityEngine;

public class PlayerProfileSceneManager : MonoBehaviour {

	bool profileSynched;

    bool isLobby {
        get {
            return Application.loadedLevelName.ToLower().Contains("menu");
        }
    }
    private FrameSkipper frameSkipper;

    DateTime lastSync;

    private PlayerProfile profile;

    void Awake() {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnNoConnectionPopupEvent");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnServerImportResponded");
        SocialDelegator.Get (this).onProfile += GetProfileResponse;

        // Needs a FrameSkipper on the same object, whose update tick drives UpdatePlayerProfile.
        if (frameSkipper == null) {
            frameSkipper = GetComponent<FrameSkipper>();
            frameSkipper.updateLogic += UpdatePlayerProfile;
        }
	}

	public void OnDataReady (Notification notification) {
        if (profileSynched) return;
        SocialDelegator.Get(this).GetProfile(null);
        this.lastSync = DateTime.UtcNow;
        this.profileSynched = true;
	}

    void OnLevelWasLoaded(int level) {
        if (this.isLobby) {
            if(this.profile != null) {
                this.profile.needToUpdate = true;
            }
        }
    }

    public void UpdatePlayerProfile () {

		if (!profileSynched || !this.isLobby) {
			return;
		}

        // With a 5-minute interval and a sync 4 minutes ago nothing happens; at 5 minutes the time
        // is reset before the request, so the following ticks wait again.
        if ((DateTime.UtcNow - lastSync).TotalMinutes >= SocialManager.TimeBetweenUpdateProfile) {
            lastSync = DateTime.UtcNow;
            SocialDelegator.Get(this).GetProfile(null);
        }
	}

	public void GetProfileResponse(bool success, PlayerProfile profile) {
		// A failure clears the flag, which stops the periodic refresh and lets the next data-ready
		// notification request again.
		profileSynched = success;
		if (success) {
			lastSync = profile.LastUpdate;
            this.profile = profile;
		}
	}

    public void OnServerImportResponded(Notification n)
    {
        SocialManager.Instance.ClearData();
        SocialManager.Instance.forceRestoreFromServer = true;
        SocialDelegator.Get(this).GetProfile(null);
    }

    public void OnNoConnectionPopupEvent(Notification n) {
        string origin = n.data["origin"].ToString();
        int eventType = (int)n.data["event"];

        if (origin == "PlayerProfile" && eventType == 1) {
            UIPlayerProfileHandler.ShowPlayerProfile(null, ProfileTab.Profile);
        }
    }
}
