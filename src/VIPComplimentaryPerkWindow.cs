using UnityEngine;

/// <summary>
/// The VIP complimentary perks window: a VIP member may claim the perks once a week (the claim time
/// is saved).
/// </summary>
public class VIPComplimentaryPerkWindow : MonoBehaviour
{
	public const string CLAIMED_KEY = "vip_perks_claimed";

	/// <summary>
	/// Makes the perks claimable again now (QA).
	/// </summary>
	public void HackRefreshPerks()
	{
		PlayerPrefs.DeleteKey(CLAIMED_KEY);
		PlayerPrefs.Save();
	}
}
