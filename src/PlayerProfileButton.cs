/*
 * Drives the profile button: a click opens the player profile on its Profile tab, and a badge
 * shows how much activity is pending. The badge is recounted on enable and on profile, club-sync
 * and profile-close notifications, while profile and data-ready notifications also redraw the
 * avatar sprite.
 */
using UnityEngine;

public class PlayerProfileButton : MonoBehaviour {
	[SerializeField] AvatarSlot profileAvatar;
    [SerializeField] GameObject notificationObject;
    [SerializeField] UILabel notificationLabel;

    void Awake()
	{
        NotificationCenter.DefaultCenter.AddObserver(this, "OnProfileResponse");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnClubSyncResponse");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnClosePlayerProfile");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		UIEventListener.Get(gameObject).onClick += ShowPlayerProfile;
        NGUITools.SetActive(notificationObject, false);
	}

    void OnProfileResponse(Notification n) {
        profileAvatar.SetPlayerAvatarSprite();
        UpdateActivityCounter();
    }

    void OnClosePlayerProfile(Notification n) {
        UpdateActivityCounter();
    }

    void OnClubSyncResponse(Notification n) {
        UpdateActivityCounter();
    }

    void OnEnable() {
        UpdateActivityCounter();
    }

    private void UpdateActivityCounter() {
        // Sums five pending counters from the social, club and VIP systems; the badge hides at 0
        // and otherwise shows the total, e.g. 2 new activities plus 1 club reward shows 3.
        int activityCount = SocialManager.stats.NewActivity + ClubManager.numRewards + SocialManager.Donations.DonationsReceivedCount + VipHandler.Instance.UnreadVipGiftHistoryCount + VipHandler.Instance.VipPointsRewarded.Count;
        NGUITools.SetActive(notificationObject, activityCount > 0);
        notificationLabel.text = activityCount.ToString();
    }

	void OnDataReady (Notification n) {
		profileAvatar.SetPlayerAvatarSprite ();
	}

	public void ShowPlayerProfile(GameObject sender = null)
	{
        UIPlayerProfileHandler.ShowPlayerProfile(null, ProfileTab.Profile);
	}

    void OnDestroy() {
		UIEventListener.Get(gameObject).onClick -= ShowPlayerProfile;
	}
}
