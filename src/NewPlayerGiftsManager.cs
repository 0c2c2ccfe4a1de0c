using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// New players the local player may welcome with a gift (the server's rewardable players); the
/// lobby hears of them by the OnNewPlayersToGift notification.
/// </summary>
public class NewPlayerGiftsManager : MonoBehaviour
{
	public const string OnNewPlayersToGift = "OnNewPlayersToGift";

	public List<PlayerMember> PlayersToGift { get; set; }

	public void NotifyIfGiftingEnabled()
	{
		if (!SocialManager.Instance.IsAvailable || PlayersToGift == null || PlayersToGift.Count == 0)
		{
			return;
		}
		NotificationCenter.DefaultCenter.PostNotification(this, OnNewPlayersToGift, new Hashtable { { "players", PlayersToGift } });
	}
}
