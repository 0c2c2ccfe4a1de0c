using UnityEngine;

/// <summary>
/// The player profile screen (the prefab Resources/UIPlayerProfile): opens on a member (null for
/// the local player), fetches the profile and holds it (posting OnPlayerProfileUpdate); when the
/// server cannot be reached it closes and shows the no-connection popup, whose retry opens it again.
/// Closing it posts OnClosePlayerProfile; the local player's new followers, wall posts and VIP gifts
/// it showed then count as seen. Its popups live in the profile root PlayerProfileOnDemand makes.
/// </summary>
public class UIPlayerProfileHandler : MonoBehaviour
{
	private static UIPlayerProfileHandler instance;

	public GameObject closeButton;

	public PlayerProfile currentProfile { get; private set; }

	public static UIPlayerProfileHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<UIPlayerProfileHandler>();
			}
			if (instance == null)
			{
				GameObject prefab = Resources.Load<GameObject>("UIPlayerProfile");
				if (prefab == null)
				{
					Debug.LogError("UIPlayerProfileHandler: no prefab Resources/UIPlayerProfile");
					return null;
				}
				instance = ((GameObject)Object.Instantiate(prefab)).GetComponent<UIPlayerProfileHandler>();
			}
			return instance;
		}
	}

	public static PlayerProfilePopupManager popUpManager
	{
		get { return PlayerProfileOnDemand.Instance.GetComponentInChildren<PlayerProfilePopupManager>(true); }
	}

	void Awake()
	{
		if (closeButton != null)
		{
			UIEventListener.Get(closeButton).onClick += go => ClosePlayerProfile();
		}
	}

	public void ClosePlayerProfile()
	{
		if (currentProfile != null && currentProfile.me)
		{
			SocialManager.stats.MarkSeen();
			VipHandler.Instance.MarkVipGiftHistoryRead();
		}
		NGUITools.SetActive(gameObject, false);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnClosePlayerProfile");
	}

	public static void ShowPlayerProfile(PlayerMember member, ProfileTab tab)
	{
		UIPlayerProfileHandler handler = Instance;
		if (handler == null)
		{
			return;
		}
		NGUITools.SetActive(handler.gameObject, true);
		handler.currentProfile = null;
		if (App.ApiRequester == null || !App.ApiRequester.Reachable())
		{
			handler.OnProfile(false, null);
			return;
		}
		SocialDelegator social = SocialDelegator.Get(handler);
		social.onProfile = handler.OnProfile;
		social.GetProfile(member == null ? null : member.MemberId);
	}

	private void OnProfile(bool success, PlayerProfile profile)
	{
		if (success)
		{
			currentProfile = profile;
			NotificationCenter.DefaultCenter.PostNotification(this, "OnPlayerProfileUpdate");
			return;
		}
		NGUITools.SetActive(gameObject, false);
		NoConnectionPopup.ShowPopup("PlayerProfile", Localization.Localize("NO_CONNECTION", "Could not reach the server.", false));
	}
}
