using UnityEngine;

/// <summary>
/// The player profile screen (the prefab Resources/UIPlayerProfile): opens on a member (null for
/// the local player), fetches the profile and holds it; when the server cannot be reached it
/// closes and shows the no-connection popup, whose retry opens it again.
/// </summary>
public class UIPlayerProfileHandler : MonoBehaviour
{
	private static UIPlayerProfileHandler instance;

	public PlayerProfile currentProfile { get; private set; }

	public ProfileTab currentTab { get; private set; }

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

	public static void ShowPlayerProfile(PlayerMember member, ProfileTab tab)
	{
		UIPlayerProfileHandler handler = Instance;
		if (handler == null)
		{
			return;
		}
		NGUITools.SetActive(handler.gameObject, true);
		handler.currentTab = tab;
		handler.currentProfile = null;
		SocialDelegator social = SocialDelegator.Get(handler);
		social.onProfile = handler.OnProfile;
		social.GetProfile(member == null ? null : member.MemberId);
	}

	private void OnProfile(bool success, PlayerProfile profile)
	{
		if (success)
		{
			currentProfile = profile;
			return;
		}
		NGUITools.SetActive(gameObject, false);
		NoConnectionPopup.ShowPopup("PlayerProfile", Localization.Localize("NO_CONNECTION", "Could not reach the server.", false));
	}
}
