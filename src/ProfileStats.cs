using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// New activity on the local player's profile: followers not known before (ids saved under
/// PP_KNOWN_FOLLOWERS) and others' wall posts newer than PP_LAST_SEEN_POST; each is marked isNew
/// until the profile screen records them as seen.
/// </summary>
public class ProfileStats
{
	public const string KEY_KNOWN_FOLLOWERS = "PP_KNOWN_FOLLOWERS";
	public const string KEY_LAST_SEEN_POST = "PP_LAST_SEEN_POST";

	public int NewActivity { get; private set; }

	public void UpdatePlayerStats()
	{
		PlayerProfile me = SocialManager.Instance.GetCachedProfile("me");
		NewActivity = 0;
		if (me == null)
		{
			return;
		}
		List<string> known = new List<string>(PlayerPrefs.GetString(KEY_KNOWN_FOLLOWERS, string.Empty).Split(','));
		foreach (PlayerMember follower in me.followers)
		{
			follower.isNew = !known.Contains(follower.MemberId);
			NewActivity += follower.isNew ? 1 : 0;
		}
		int lastSeenPost = PlayerPrefs.GetInt(KEY_LAST_SEEN_POST, 0);
		foreach (WallPost post in me.WallPosts)
		{
			post.isNew = !post.me && post.timestamp > lastSeenPost;
			NewActivity += post.isNew ? 1 : 0;
		}
	}

	public void MarkSeen()
	{
		PlayerProfile me = SocialManager.Instance.GetCachedProfile("me");
		if (me == null)
		{
			return;
		}
		PlayerPrefs.SetString(KEY_KNOWN_FOLLOWERS, string.Join(",", me.followers.ConvertAll(follower => follower.MemberId)));
		int lastSeenPost = PlayerPrefs.GetInt(KEY_LAST_SEEN_POST, 0);
		foreach (WallPost post in me.WallPosts)
		{
			lastSeenPost = Mathf.Max(lastSeenPost, post.timestamp);
		}
		PlayerPrefs.SetInt(KEY_LAST_SEEN_POST, lastSeenPost);
		PlayerPrefs.Save();
		UpdatePlayerStats();
	}

	public void ClearStats()
	{
		NewActivity = 0;
	}
}
