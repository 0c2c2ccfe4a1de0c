using UnityEngine;

/// <summary>
/// The store's view: its VIP tab names the player's VIP level.
/// </summary>
public class StoreViewUI : MonoBehaviour
{
	public UILabel vipTabLabel;

	/// <summary>
	/// The store in the scene, made when there is none.
	/// </summary>
	public static StoreViewUI GetInstance()
	{
		return MonoSingletonSelfGenerating<StoreViewUI>.Instance;
	}

	private void OnEnable()
	{
		RefreshTabs();
	}

	public void RefreshTabs()
	{
		if (vipTabLabel != null)
		{
			vipTabLabel.text = "VIP " + DefaultHandler<VipHandler>.Instance.GetVIPLevel();
		}
	}
}
