using UnityEngine;

/// <summary>
/// The VIP Friday gift: on Fridays a VIP member collects credits by VIP level (giftPerLevel a
/// level), once a week.
/// </summary>
public class VipFridayGift : MonoBehaviour
{
	public const string COLLECTED_KEY = "vip_friday_collected";

	public decimal giftPerLevel = 10000;

	/// <summary>
	/// Collects this week's gift now, whatever the day (QA).
	/// </summary>
	public void QAHACK_CollectVipFridaGift()
	{
		decimal gift = giftPerLevel * DefaultHandler<VipHandler>.Instance.GetVIPLevel();
		App.Player.AddCredits(gift);
		App.Player.SaveState();
		PlayerPrefs.SetString(COLLECTED_KEY, DateTimeCheat.UtcNow.ToString());
		Debug.Log("VipFridayGift: collected " + gift);
	}
}
