/*
 * Runs the game's social features: profiles, follows, blocks, wall posts, donations and the list
 * of online players. It sends throttled requests to the social API and caches the replies. Public
 * calls such as GetPlayerProfile, FollowMember or WallPost build a parameter dictionary and pass
 * it to NewSocialRequest, which signs most requests with an MD5 hash, records them in the request
 * list and sends the HTTP verb that matches the action. ProcessRequest takes a response and merges
 * its data into the members cache, where the local player is stored under the key "me". It then
 * posts a notification named after the social object. Getters return cached data while it is
 * fresh; otherwise they start a request and return null, so callers wait for the notification and
 * ask again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using pririto.common;
using pririto.net;
using pririto.storage;
using UnityEngine;


/// <summary>
/// Self-creating singleton that also registers itself as a feature in Awake. Most network calls are
/// gated by IsAvailable, which reads the social flag in the game configuration.
/// </summary>
public class SocialManager : MonoSingletonSelfGenerating<SocialManager>, IFeature
{
	/// <summary>
	/// PlayerPrefs key. GetPlayerProfile checks only whether it exists, ProcessRequest sets it
	/// after a successful GET or CREATE, and OnServerImportResponded deletes it.
	/// </summary>
	private const string KEY_PROFILE_CONNECTED = "PP_PROFILE_CONNECTED";
	
	/// <summary>
	/// Base path; NewSocialRequest appends the SocialObject enum name, so profile requests go to
	/// "/api/social/profile".
	/// </summary>
	private const string SocialUrl = "/api/social/";
	
	public const string SerializerKey = "ser";
	
	/// <summary>
	/// Measured in minutes, not seconds: GetPlayerProfile compares it against TotalMinutes.
	/// </summary>
	public const float TimeBetweenUpdateProfile = 5f;
	
	/// <summary>
	/// Seconds that must pass after a successful request before AllowRequest lets an identical one
	/// (same action, object and member) through.
	/// </summary>
	private const int TimeBetweenRequests = 15;
	
	public const string OnProfileResponse = "OnProfileResponse";
	
	public const string OnFollowsResponse = "OnFollowsResponse";
	
	public const string OnWallPostResponse = "OnWallPostResponse";
	
	public const string OnBlockedResponse = "OnBlockedResponse";
	
	public const string OnOnlineResponse = "OnOnlineResponse";
	
	public const string OnDonationsResponse = "OnDonationsResponse";

	/// <summary>
	/// Counter sent under SerializerKey. It is incremented for each signed request and overwritten
	/// with the server's value whenever a response carries that key.
	/// </summary>
	private int serializerRequest;
	
	/// <summary>
	/// History that AllowRequest uses for throttling. Entries are added in NewSocialRequest and
	/// removed only by ClearData.
	/// </summary>
	private List<SocialRequest> requests = new List<SocialRequest>();
	
	/// <summary>
	/// Keys left out of the "hsh" signature. "hsh" cannot sign itself, and caller-supplied "fields"
	/// lists are not part of the signed string.
	/// </summary>
	private List<string> excludedHashParams = new List<string>
	{
        "fields",
		"hsh"
	};
	
	public int OnlineMembersCount { get; private set; }
	
	private List<PlayerMember> onlinePlayers;
	
	private DateTime lastUpdateOnlinePlayers;
	
	public bool forceRestoreFromServer { get; set; }
	
	/// <summary>
	/// Cache of members keyed by member id, with "me" for the local player. An entry may be a plain
	/// PlayerMember or a PlayerProfile, and UpdatePlayerProfile upgrades entries in place.
	/// </summary>
	private Dictionary<string, PlayerMember> members = new Dictionary<string, PlayerMember>();
	
	private static DonationsManager _donations;
	
	private static NewPlayerGiftsManager _newPlayerGifts;
	
	public const string A_FriendsCount = "FriendsCount";
	
	private static MD5CryptoServiceProvider md5Provider;
		
	private static ProfileStats _stats = new ProfileStats();
	
	/// <summary>
	/// Created lazily as a component on the singleton's GameObject the first time it is read, so
	/// reading it also creates the manager.
	/// </summary>
	public static DonationsManager Donations
	{
		get
		{
			if (_donations != null)
			{
				return _donations;
			}
			_donations = SocialManager.Instance.gameObject.AddComponent<DonationsManager>();
			return _donations;
		}
	}
	
	public static NewPlayerGiftsManager NewPlayerGifts
	{
		get
		{
			if (_newPlayerGifts != null)
			{
				return _newPlayerGifts;
			}
			_newPlayerGifts = SocialManager.Instance.gameObject.AddComponent<NewPlayerGiftsManager>();
			return _newPlayerGifts;
		}
	}
	
	public static ProfileStats stats
	{
		get
		{
			return _stats;
		}
	}
	public bool IsAvailable
	{
		get
		{
			return App.Configuration.gameConfig.socialEnabled;
		}
	}
	public bool SocialEnabled(bool desiredValue = true)
	{
		return IsAvailable && desiredValue;
	}
	/// <summary>
	/// Builds and sends one social API call. Requests are silently dropped when the player has no
	/// id yet or when AllowRequest refuses them. When the API is unreachable, a failure
	/// notification is posted and the request is not recorded.
	/// </summary>
	public void NewSocialRequest(SocialAction action, SocialObject sobject, string memberId = "me", Dictionary<string, object> requestParams = null)
	{
		Player player = App.Player;
		if (string.IsNullOrEmpty(player.id.Trim()))
		{
			return;
		}
		// Null or empty member ids mean the local player, so the throttle key and the URL
		// parameter stay consistent.
		memberId = ((!string.IsNullOrEmpty(memberId)) ? memberId : "me");
		requestParams = (requestParams ?? new Dictionary<string, object>());
		// Values the caller already supplied for user_id or membership_id are kept rather than
		// overwritten.
		if (!requestParams.ContainsKey("user_id"))
		{
			requestParams.Add("user_id", player.id);
		}
		if (!requestParams.ContainsKey("membership_id"))
		{
			requestParams.Add("membership_id", memberId);
		}
		// Creating a profile and listing online players are sent unsigned; every other combination
		// gets a serializer value and a hash.
		if (action != SocialAction.CREATE || sobject != SocialObject.profile)
		{
			if (sobject != SocialObject.online)
			{
				AddSerializerParams(requestParams);
			}
		}
		// The fields list is added after signing, so it is never part of the hash even without the
		// exclusion list. Asking for a profile or migration with social disabled requests no
		// related lists.
		if (sobject == SocialObject.profile || sobject == SocialObject.migrate)
		{
			if (IsAvailable)
			{
				List<string> fields = new List<string>
				{
					"followers",
					"following",
					"wall_posts",
					"donations"
				};
				// Block lists and rewardable players are requested only for the local player,
				// because ProcessBlocks and ProcessRewardablePlayers use them only when the
				// profile is "me".
				if (memberId == "me")
				{
					fields.Add("blocked");
					fields.Add("blockers");
					fields.Add("rewardable_players");
				}
				requestParams.Add("fields", fields);
			}
		}
		SocialRequest socialRequest = new SocialRequest();
		socialRequest.action = action;
		socialRequest.socialObject = sobject;
		socialRequest.syncTime = DateTime.UtcNow;
		socialRequest.memberId = memberId;
		socialRequest.pending = true;
		socialRequest.success = false;
		socialRequest.requestParams = requestParams;
		if (!AllowRequest(socialRequest))
		{
			return;
		}
		if (App.ApiRequester == null || !App.ApiRequester.Reachable())
		{
			SendResponseNotification(socialRequest, false, SRequestStatus.NoReachable);
			return;
		}
		// Recorded before sending so that a second identical call made while this one is still
		// pending is rejected by AllowRequest.
		requests.Add(socialRequest);
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(SocialUrl).Append(sobject.ToString());
		switch (action)
		{
		case SocialAction.GET:
			stringBuilder.Append("?").Append(JsonApiRequester.ParametersToUrl(requestParams));
			App.ApiRequester.DoGet(stringBuilder.ToString(), socialRequest.OnRequestResponse, false, false);
			break;
		case SocialAction.CREATE:
			App.ApiRequester.DoPost(stringBuilder.ToString(), requestParams, socialRequest.OnRequestResponse, 10, false, false);
			break;
		case SocialAction.UPDATE:
			// Profile and reset updates use PUT; updates to follows, blocks, donations and wall
			// posts are sent as POST.
			if (sobject == SocialObject.profile || sobject == SocialObject.reset)
			{
				App.ApiRequester.DoPut(stringBuilder.ToString(), requestParams, socialRequest.OnRequestResponse, 10, false, false);
			}
			else
			{
				App.ApiRequester.DoPost(stringBuilder.ToString(), requestParams, socialRequest.OnRequestResponse, 10, false, false);
			}
			break;
		case SocialAction.DELETE:
			// The timestamp, or 1 when none is given, becomes a path segment. DeleteWallPost(id,
			// 1700) therefore calls "/api/social/wall_posts/1700?..." with the same parameters
			// repeated in the query.
			stringBuilder.Append("/").Append((!requestParams.ContainsKey("timestamp")) ? 1 : requestParams["timestamp"]);
			stringBuilder.Append("?").Append(JsonApiRequester.ParametersToUrl(requestParams));
			App.ApiRequester.DoDelete(stringBuilder.ToString(), socialRequest.OnRequestResponse, 10, false, false);
			break;
		}
	}
	/// <summary>
	/// Reset and migrate always pass. When social is disabled, only profile requests pass.
	/// Otherwise a request matching an earlier one on action, object and member is refused while
	/// that one is pending, or for 15 seconds after it succeeded. For example, a successful GET
	/// profile for "abc" at t=0 blocks another at t=10 and allows one at t=20.
	/// </summary>
	private bool AllowRequest(SocialRequest socialRequest)
	{
		if (socialRequest.socialObject == SocialObject.reset || socialRequest.socialObject == SocialObject.migrate)
		{
			return true;
		}
		if (!IsAvailable && socialRequest.socialObject != SocialObject.profile)
		{
			return false;
		}
		foreach (SocialRequest current in requests)
		{
			if (current.action == socialRequest.action)
			{
				if (current.socialObject == socialRequest.socialObject)
				{
					if (current.memberId == socialRequest.memberId)
					{
						TimeSpan elapsed = socialRequest.syncTime - current.syncTime;
						if (current.pending)
						{
							return false;
						}
						if (current.success && elapsed.TotalSeconds < TimeBetweenRequests)
						{
							return false;
						}
					}
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Signs the parameters. It sorts the non-excluded keys, concatenates their values in that
	/// order and stores the MD5 of the result under "hsh". With user_id=42, membership_id=me and
	/// ser=3, the sorted keys are membership_id, ser, user_id, so the hashed string is "me342".
	/// </summary>
	private void AddSerializerParams(Dictionary<string, object> requestParams)
	{
		if (!requestParams.ContainsKey(SerializerKey))
		{
			// A serializer value passed in by the caller is kept; otherwise the counter is
			// incremented before use, so the first signed request sends 1.
			requestParams.Add(SerializerKey, ++this.serializerRequest);
		}
		List<string> hashedKeys = new List<string>(
			from param in requestParams.Keys
			where !this.excludedHashParams.Contains(param)
			select param);
		hashedKeys.Sort();
		StringBuilder stringBuilder = new StringBuilder();
		foreach (string key in hashedKeys)
		{
			stringBuilder.Append(requestParams[key].ToString());
		}
		requestParams.Add("hsh", SocialManager.Md5Sum(stringBuilder.ToString()));
	}
	/// <summary>
	/// Every response, success or failure, goes to one of six notification names chosen by
	/// GetNotification. The payload carries the success flag, the status and the request itself, so
	/// listeners can tell which member the request was about.
	/// </summary>
	public void SendResponseNotification(SocialRequest socialRequest, bool success, SRequestStatus status)
	{
		NotificationCenter.DefaultCenter.PostNotification(this, SocialManager.GetNotification(socialRequest.socialObject), new Hashtable
		{
			{
				"success",
				success
			},
			{
				"status",
				status
			},
			{
				"request",
				socialRequest
			}
		});
	}
	/// <summary>
	/// Checks the response, merges its data into the caches by request type, syncs the serializer
	/// counter and finally marks the request successful. From then on, the 15-second throttle in
	/// AllowRequest applies to it.
	/// </summary>
	public void ProcessRequest(SocialRequest socialRequest, Dictionary<string, object> responseData)
	{
		// A missing response or one without a "success" key is reported as NoReachable; an
		// explicit false is reported as InvalidRequest.
		if (responseData == null || !responseData.ContainsKey("success"))
		{
			this.SendResponseNotification(socialRequest, false, SRequestStatus.NoReachable);
			return;
		}
		if (!(bool)responseData["success"])
		{
			this.SendResponseNotification(socialRequest, false, SRequestStatus.InvalidRequest);
			return;
		}
		if (socialRequest.socialObject == SocialObject.online)
		{
			if (responseData.ContainsKey("online"))
			{
				this.onlinePlayers = this.ProcessMemberList<PlayerMember>((List<object>)responseData["online"]);
				// The server's "count" is preferred because it can differ from the length of the
				// returned, visibility-filtered list.
				this.OnlineMembersCount = ((!responseData.ContainsKey("count")) ? this.onlinePlayers.Count : ((int)responseData["count"]));
				this.lastUpdateOnlinePlayers = DateTime.UtcNow;
			}
		}
		else
		{
			// GET and CREATE return full profile data; UPDATE and DELETE are handled per object
			// below.
			if (socialRequest.action == SocialAction.GET || socialRequest.action == SocialAction.CREATE)
			{
				this.UpdatePlayerProfile(socialRequest, responseData);
				PlayerPrefs.SetInt(SocialManager.KEY_PROFILE_CONNECTED, 2);
			}
			if (socialRequest.action == SocialAction.UPDATE || socialRequest.action == SocialAction.DELETE)
			{
				switch (socialRequest.socialObject)
				{
				case SocialObject.follows:
					this.UpdatePlayerFollowers(socialRequest.memberId, socialRequest.action);
					break;
				case SocialObject.profile:
					// The update always concerns the local profile, so the data is merged into
					// "me" whatever id the request carried.
					socialRequest.memberId = "me";
					this.UpdatePlayerProfile(socialRequest, responseData);
					break;
				case SocialObject.blocks:
					socialRequest.memberId = "me";
					this.UpdatePlayerProfile(socialRequest, responseData);
					// A block changes which players are visible, so every cached profile is
					// flagged for a refresh on its next GetPlayerProfile.
					using (Dictionary<string, PlayerMember>.Enumerator enumerator = members.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							KeyValuePair<string, PlayerMember> current = enumerator.Current;
							if (current.Value is PlayerProfile)
							{
								((PlayerProfile)current.Value).needToUpdate = true;
							}
						}
						break;
					}
				case SocialObject.wall_posts:
					// Wall posts are not merged from the response; the owner's cached profile is
					// only marked stale so the next read fetches them again.
					PlayerProfile cachedProfile = this.GetCachedProfile(socialRequest.memberId);
					if (cachedProfile != null)
					{
						cachedProfile.needToUpdate = true;
					}
					break;
				}
			}
			if (responseData.ContainsKey(SerializerKey))
			{
				this.serializerRequest = (int)responseData[SerializerKey];
			}
		}
		socialRequest.success = true;
		this.SendResponseNotification(socialRequest, true, SRequestStatus.Success);
	}
	/// <summary>
	/// Merges a list of member dictionaries into the cache. Entries for the local player are
	/// skipped. Existing entries are reloaded in place, so a cached PlayerProfile keeps its type
	/// and its other data.
	/// </summary>
	private void CachePlayerMembers<T>(List<object> memberDictionaries) where T : PlayerMember, new()
	{
		foreach (Dictionary<string, object> memberData in memberDictionaries)
		{
			if (memberData != null)
			{
				T member = new T();
				member.LoadData(memberData);
				if (!member.me)
				{
					if (!this.members.ContainsKey(member.MemberId))
					{
						this.members[member.MemberId] = member;
					}
					else
					{
						this.members[member.MemberId].LoadData(memberData);
					}
				}
			}
		}
	}

		
	private void DumpMemberCache()
	{
	}
	/// <summary>
	/// Merges one profile response into the cache. The order matters: membership data comes first
	/// so profile.me is known, and related memberships are cached before ProcessFollows and
	/// ProcessRewardablePlayers look members up by id.
	/// </summary>
	private void UpdatePlayerProfile(SocialRequest socialRequest, Dictionary<string, object> responseData)
	{
		string memberId = socialRequest.memberId;
		PlayerProfile profile;
		if (this.members.ContainsKey(memberId))
		{
			// A plain PlayerMember already in the cache is upgraded to a PlayerProfile built from
			// it, and the upgraded object replaces it under the same id.
			profile = ((this.members[memberId] is PlayerProfile) ? (this.members[memberId] as PlayerProfile) : new PlayerProfile(this.members[memberId]));
			this.members[memberId] = profile;
		}
		else
		{
			profile = new PlayerProfile(memberId);
			this.members[memberId] = profile;
		}
		this.ProcessMembership(profile, responseData);
		this.ProcessObjectionables(responseData);
		// After the local profile is created on the server, the server's name, location, avatar
		// and fbid are copied into the local player properties.
		if (socialRequest.action == SocialAction.CREATE && profile.me)
		{
			this.UpdateFromServer();
		}
		this.ProcessRelatedMemberships(responseData);
		this.ProcessBlocks(profile, responseData);
		this.ProcessFollows(profile, responseData);
		if (responseData.ContainsKey("wall_posts"))
		{
			profile.WallPosts = this.ProcessMemberList<WallPost>((List<object>)responseData["wall_posts"]);
		}
		this.ProcessDonors(profile, responseData);
		this.ProcessRewardablePlayers(profile, responseData);
		if (profile.me)
		{
			_stats.UpdatePlayerStats();
			this.LoadLocalPlayerProperties();
		}
		// The profile counts as fresh from here on unless the membership data left it without an
		// id.
		profile.needToUpdate = string.IsNullOrEmpty(profile.MemberId);
	}
	private void ProcessMembership(PlayerProfile profile, Dictionary<string, object> data)
	{
		if (!data.ContainsKey("membership"))
		{
			return;
		}
		profile.LoadData(data["membership"] as Dictionary<string, object>);
		profile.LastUpdate = DateTime.UtcNow;
	}
	/// <summary>
	/// Server-corrected name and location overwrite the local properties; the player state is saved
	/// once, and only if something changed.
	/// </summary>
	private void ProcessObjectionables(Dictionary<string, object> data)
	{
		if (!data.ContainsKey("objectionables"))
		{
			return;
		}
		Dictionary<string, object> objectionables = data["objectionables"] as Dictionary<string, object>;
		bool changed = false;
		if (objectionables.ContainsKey("name"))
		{
			App.Player.Properties.profile_name = (string)objectionables["name"];
			changed = true;
		}
		if (objectionables.ContainsKey("location"))
		{
			App.Player.Properties.profile_location = (string)objectionables["location"];
			changed = true;
		}
		if (changed)
		{
			App.Player.SaveState();
		}
	}
	private void ProcessRelatedMemberships(Dictionary<string, object> data)
	{
		if (!data.ContainsKey("related_memberships"))
		{
			return;
		}
		this.CachePlayerMembers<PlayerMember>((List<object>)data["related_memberships"]);
	}
	/// <summary>
	/// For another member's profile only the "blockers" list is used, and it is added to the local
	/// profile's blocking-me set. For "me", both sets are replaced and the cached online list is
	/// filtered again.
	/// </summary>
	private void ProcessBlocks(PlayerProfile profile, Dictionary<string, object> data)
	{
		if (!profile.me)
		{
			if (data.ContainsKey("blockers"))
			{
				this.AppendBlockers(data);
			}
			return;
		}
		if (data.ContainsKey("blocked"))
		{
			profile.ClearBlocks();
			using (List<object>.Enumerator enumerator = ((List<object>)data["blocked"]).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object blockedId = enumerator.Current;
					profile.SetBlocked(blockedId.ToString(), true);
				}
			}
		}
		if (data.ContainsKey("blockers"))
		{
			profile.ClearBlockingMe();
			this.AppendBlockers(data);
		}
		if (this.onlinePlayers == null)
		{
			return;
		}
		this.onlinePlayers = (
			from onlinePlayer in this.onlinePlayers
			where profile.IsVisible(onlinePlayer.MemberId)
			select onlinePlayer).ToList();
	}
	/// <summary>
	/// Blockers are always recorded on the local "me" profile, whichever profile the response
	/// belongs to.
	/// </summary>
	private void AppendBlockers(Dictionary<string, object> data)
	{
		PlayerProfile playerProfile = this.members["me"] as PlayerProfile;
		if (playerProfile == null)
		{
			return;
		}
		foreach (object blockerId in ((List<object>)data["blockers"]))
		{
			playerProfile.SetIsBlockingMe(blockerId.ToString(), true);
		}
	}
	/// <summary>
	/// Both lists are cleared and rebuilt from the response in reverse of the server's order. The
	/// Reverse call also reorders the lists inside responseData.
	/// </summary>
	private void ProcessFollows(PlayerProfile profile, Dictionary<string, object> data)
	{
		if (data.ContainsKey("followers"))
		{
			profile.ClearFollowers();
			List<object> followerIds = (List<object>)data["followers"];
			followerIds.Reverse();
			using (List<object>.Enumerator enumerator = followerIds.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object followerId = enumerator.Current;
					profile.SetIsFollowingMe(followerId.ToString(), true);
				}
			}
		}
		if (data.ContainsKey("following"))
		{
			profile.ClearFollowing();
			List<object> followingEntries = (List<object>)data["following"];
			followingEntries.Reverse();
			using (List<object>.Enumerator enumerator = followingEntries.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					object followingEntry = enumerator.Current;
					// Each following entry is a dictionary holding the followed id and the VIP
					// points gifted to that player. The points are stored in VipHandler and then
					// copied onto the cached member.
					JsonDictionary jsonDictionary = new JsonDictionary(followingEntry as Dictionary<string, object>);
					string followedId = jsonDictionary.getString("following", string.Empty);
					profile.SetFollowing(followedId, true);
					DefaultHandler<VipHandler>.Instance.SetVipPointsRewarded(followedId, jsonDictionary.getInt("vip_points_gifted", 0));
					this.members[followedId].vipPointsRewarded = DefaultHandler<VipHandler>.Instance.GetVipPointsRewarded(followedId);
				}
			}
		}
	}
	private void ProcessDonors(PlayerProfile profile, Dictionary<string, object> data)
	{
		if (data.ContainsKey("lifetime_donors"))
		{
			profile.LifeTimeDonors = this.ProcessMemberList<Donor>((List<object>)data["lifetime_donors"]);
		}
		if (data.ContainsKey("monthly_donors"))
		{
			profile.MonthlyDonors = this.ProcessMemberList<Donor>((List<object>)data["monthly_donors"]);
		}
		if (data.ContainsKey("monthly") && data["monthly"] != null)
		{
			// Amounts are parsed from their string form, so numbers arriving as any boxed type end
			// up as decimals.
			profile.monthlyDonationReceivedByPlayer = decimal.Parse(data["monthly"].ToString());
		}
		if (data.ContainsKey("total_received_donations") && data["total_received_donations"] != null)
		{
			profile.lifetimeDonationReceivedByPlayer = decimal.Parse(data["total_received_donations"].ToString());
		}
		// Uncollected donations are handed to DonationsManager only for the local player.
		if (profile.me && data.ContainsKey("uncollected_donations"))
		{
			SocialManager.Donations.AddUncollectedDonations(this.ProcessMemberList<Donor>((List<object>)data["uncollected_donations"]));
		}
	}
	/// <summary>
	/// Turns the id list for the local player into cached member objects. It depends on
	/// ProcessRelatedMemberships having cached those ids first.
	/// </summary>
	private void ProcessRewardablePlayers(PlayerProfile profile, Dictionary<string, object> data)
	{
		if (!profile.me)
		{
			return;
		}
		if (!data.ContainsKey("rewardable_players"))
		{
			return;
		}
		IEnumerable<string> playerIds = 
			from rawId in (List<object>)data["rewardable_players"]
			select rawId.ToString();
		SocialManager.NewPlayerGifts.PlayersToGift = (
			from playerId in playerIds
			select this.members[playerId]).ToList();
	}
	/// <summary>
	/// Builds typed objects from response dictionaries. The entry for the local player gets its
	/// local name, avatar and fbid. Entries without an id, and players hidden by blocks, are
	/// dropped.
	/// </summary>
	private List<T> ProcessMemberList<T>(List<object> memberDataList) where T : PlayerMember, new()
	{
		List<T> memberList = new List<T>();
		foreach (Dictionary<string, object> memberData in memberDataList)
		{
			if (memberData != null)
			{
				T member = new T();
				member.LoadData(memberData);
				if (member.me)
				{
					this.SetPlayerProperties(member);
				}
				if (!string.IsNullOrEmpty(member.MemberId))
				{
					if (this.IsVisiblePlayer(member.MemberId))
					{
						memberList.Add(member);
					}
				}
			}
		}
		return memberList;
	}
	/// <summary>
	/// When the server name is exactly "Player", the local properties are left unchanged.
	/// </summary>
	private void UpdateFromServer()
	{
		PlayerProfile playerProfile = this.members["me"] as PlayerProfile;
		if (playerProfile.name == "Player")
		{
			return;
		}
		App.Player.Properties.profile_name = playerProfile.name;
		App.Player.Properties.profile_location = playerProfile.Location;
		App.Player.Properties.profile_avatar_id = playerProfile.Avatar;
		App.Player.Properties.offline_fb_id = playerProfile.fbid;
		App.Player.SaveState();
	}
	/// <summary>
	/// Refreshes the cached local profile from the live player. Biggest win and best balance keep
	/// the larger of the server and local values; VIP points, credits, experience and level always
	/// come from the local player.
	/// </summary>
	private void LoadLocalPlayerProperties()
	{
		if (!this.members.ContainsKey("me"))
		{
			return;
		}
		PlayerProfile playerProfile = this.members["me"] as PlayerProfile;
		if (playerProfile == null)
		{
			Debug.LogError("Trying to load local properties of PlayerMember instead of PlayerProfile");
			return;
		}
		playerProfile.biggestWin = Math.Max(playerProfile.biggestWin, App.Player.Properties.biggest_win);
		playerProfile.bestBalance = Math.Max(playerProfile.bestBalance, App.Player.Properties.best_balance);
		playerProfile.vipPoints = App.Player.VipPonts;
		playerProfile.currentBalance = App.Player.credits;
		playerProfile.experience = App.Player.experience;
		playerProfile.level = App.Player.level;
		this.members["me"] = playerProfile;
	}
	/// <summary>
	/// Applies a follow or unfollow to the local profile once the server has confirmed it, then
	/// recounts stats and flags the profile for refresh.
	/// </summary>
	private void UpdatePlayerFollowers(string memberId, SocialAction action)
	{
		if (!this.members.ContainsKey("me"))
		{
			return;
		}
		PlayerProfile playerProfile = this.members["me"] as PlayerProfile;
		if (playerProfile == null)
		{
			Debug.LogError("Trying to load local properties of PlayerMember instead of PlayerProfile");
			return;
		}
		if (action == SocialAction.UPDATE)
		{
			playerProfile.SetFollowing(memberId, true);
		}
		if (action == SocialAction.DELETE)
		{
			playerProfile.SetFollowing(memberId, false);
		}
		SocialManager.stats.UpdatePlayerStats();
		playerProfile.needToUpdate = true;
	}
	/// <summary>
	/// Empty ids resolve to "me". An uncached id throws unless throwException is false, in which
	/// case null is returned.
	/// </summary>
	public PlayerMember GetCachedMember(string memberId, bool throwException = true)
	{
		memberId = ((!string.IsNullOrEmpty(memberId)) ? memberId : "me");
		if (!this.members.ContainsKey(memberId))
		{
			if (throwException)
			{
				throw new Exception("Trying to fetch non cached member " + memberId);
			}
			return null;
		}
		return this.members[memberId];
	}
	/// <summary>
	/// Returns a cached profile younger than 5 minutes that is not flagged. Otherwise it starts a
	/// request and returns null, and the caller waits for OnProfileResponse. For "me", a fresh hit
	/// also reloads local properties.
	/// </summary>
	public PlayerProfile GetPlayerProfile(string memberId = "me")
	{
		if (string.IsNullOrEmpty(memberId))
		{
			memberId = "me";
		}
		PlayerProfile playerProfile = null;
		bool profileNotConnected = !PlayerPrefs.HasKey(SocialManager.KEY_PROFILE_CONNECTED);
		if (this.members.ContainsKey(memberId) && this.members[memberId] is PlayerProfile)
		{
			playerProfile = (this.members[memberId] as PlayerProfile);
			TimeSpan sinceUpdate = DateTime.UtcNow - playerProfile.LastUpdate;
			if (!playerProfile.needToUpdate && sinceUpdate.TotalMinutes < TimeBetweenUpdateProfile)
			{
				if (memberId == "me")
				{
					this.LoadLocalPlayerProperties();
				}
				return playerProfile;
			}
		}
		if (memberId == "me")
		{
			// The local values are sent only when "me" is already cached; on first contact the
			// request carries only the default parameters.
			Dictionary<string, object> dictionary = null;
			if (this.members.ContainsKey("me"))
			{
				dictionary = new Dictionary<string, object>
				{
					{
						"name",
						App.Player.Properties.profile_name
					},
					{
						"location",
						App.Player.Properties.profile_location
					},
					{
						"balance",
						App.Player.Properties.best_balance
					},
					{
						"win",
						App.Player.Properties.biggest_win
					},
					{
						"avatar",
						App.Player.Properties.profile_avatar_id
					},
					{
						"fbid",
						App.Player.Properties.offline_fb_id
					},
					{
						"achievement_level",
						MonoSingletonSelfGenerating<FD>.Instance.IsAvailable<AchievementLevelingManager>() ? MonoSingletonSelfGenerating<AchievementLevelingManager>.Instance.CurrentLevelIndex : 0
					}
				};
				// playerProfile is set whenever "me" is a cached PlayerProfile, even a stale one,
				// so its lifetime donation total is sent along.
				if (playerProfile != null)
				{
					dictionary.Add("total_received_donations", playerProfile.lifetimeDonationReceivedByPlayer);
				}
			}
			// When the connected key is absent an UPDATE is sent; once it exists a CREATE is sent.
			this.NewSocialRequest(profileNotConnected ? SocialAction.UPDATE : SocialAction.CREATE, SocialObject.profile, memberId, dictionary);
		}
		else
		{
			this.NewSocialRequest(SocialAction.GET, SocialObject.profile, memberId, null);
		}
		return null;
	}
	/// <summary>
	/// Updates the local caches before the request is sent, so the UI reflects the follow at once.
	/// ProcessRequest repeats the change on success.
	/// </summary>
	public void FollowMember(string memberId)
	{
		this.GetCachedProfile("me").SetFollowing(memberId, true);
		if (this.GetCachedProfile(memberId) != null)
		{
			this.GetCachedProfile(memberId).SetIsFollowingMe("me", true);
		}
		this.NewSocialRequest(SocialAction.UPDATE, SocialObject.follows, memberId, null);
	}
	public void UnfollowMember(string memberId)
	{
		this.GetCachedProfile("me").SetFollowing(memberId, false);
		if (this.GetCachedProfile(memberId) != null)
		{
			this.GetCachedProfile(memberId).SetIsFollowingMe("me", false);
		}
		this.NewSocialRequest(SocialAction.DELETE, SocialObject.follows, memberId, null);
	}
	/// <summary>
	/// Club data is resynced as well, since blocking changes what the player sees there.
	/// </summary>
	public void BlockMember(string memberId)
	{
		this.GetCachedProfile("me").SetBlocked(memberId, true);
		this.NewSocialRequest(SocialAction.UPDATE, SocialObject.blocks, memberId, null);
		MonoSingletonSelfGenerating<ClubManager>.Instance.sync(true);
	}
	public void UnblockMember(string memberId)
	{
		this.GetCachedProfile("me").SetBlocked(memberId, false);
		this.NewSocialRequest(SocialAction.DELETE, SocialObject.blocks, memberId, null);
		MonoSingletonSelfGenerating<ClubManager>.Instance.sync(true);
	}
	public void WallPost(string memberId, string message)
	{
		this.NewSocialRequest(SocialAction.CREATE, SocialObject.wall_posts, memberId, new Dictionary<string, object>
		{
			{
				"message",
				message
			}
		});
		// Each post adds 1 to a per-day average metric.
		new DailyAverageAggregateCalculator("Average Wall Posts Made Per Day").Calculate(1m);
	}
	/// <summary>
	/// Removes the post locally by timestamp, then sends a DELETE whose URL path carries that
	/// timestamp.
	/// </summary>
	public void DeleteWallPost(string memberId, int timestamp)
	{
		PlayerProfile cachedProfile = this.GetCachedProfile(memberId);
		if (cachedProfile != null)
		{
			cachedProfile.WallPosts.RemoveAll((WallPost w) => w.timestamp == timestamp);
		}
		this.NewSocialRequest(SocialAction.DELETE, SocialObject.wall_posts, memberId, new Dictionary<string, object>
		{
			{
				"timestamp",
				timestamp
			}
		});
	}
	/// <summary>
	/// Returns the online list when it is under 5 minutes old. Otherwise it requests a refresh and
	/// returns null; it also returns null when social is disabled.
	/// </summary>
	public List<PlayerMember> OnlinePlayer()
	{
		if (!this.IsAvailable)
		{
			return null;
		}
		if (this.onlinePlayers != null && (DateTime.UtcNow - this.lastUpdateOnlinePlayers).TotalMinutes < 5.0)
		{
			return this.onlinePlayers;
		}
		this.NewSocialRequest(SocialAction.GET, SocialObject.online, "me", null);
		return null;
	}
	/// <summary>
	/// Sends only the fields where the local player properties differ from the cached "me" profile,
	/// and sends nothing when none differ. Local stats are reloaded in either case.
	/// </summary>
	public void UpdatePlayerProfile()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		PlayerProfile playerProfile = this.members["me"] as PlayerProfile;
		if (playerProfile.name != App.Player.Properties.profile_name)
		{
			dictionary.Add("name", App.Player.Properties.profile_name);
		}
		if (!playerProfile.Location.Equals(App.Player.Properties.profile_location))
		{
			dictionary.Add("location", App.Player.Properties.profile_location);
		}
		if (playerProfile.Avatar != App.Player.Properties.profile_avatar_id)
		{
			dictionary.Add("avatar", App.Player.Properties.profile_avatar_id);
		}
		if (playerProfile.fbid != App.Player.Properties.offline_fb_id)
		{
			dictionary.Add("fbid", App.Player.Properties.offline_fb_id);
		}
		if (dictionary.Count > 0)
		{
			this.NewSocialRequest(SocialAction.UPDATE, SocialObject.profile, "me", dictionary);
		}
		this.LoadLocalPlayerProperties();
	}
	public void SendDonation(string memberId, decimal amount)
	{
		this.NewSocialRequest(SocialAction.CREATE, SocialObject.donations, memberId, new Dictionary<string, object>
		{
			{
				"amount",
				amount.ToString()
			}
		});
	}
	/// <summary>
	/// The member id is read from the caller's "membership_id" entry, and this overload sends an
	/// UPDATE instead of a CREATE.
	/// </summary>
	public void SendDonation(Dictionary<string, object> requestParam)
	{
		this.NewSocialRequest(SocialAction.UPDATE, SocialObject.donations, requestParam["membership_id"].ToString(), requestParam);
	}
	/// <summary>
	/// Returns any cached PlayerProfile for the member, with no freshness check; otherwise it
	/// requests donations and returns null.
	/// </summary>
	public PlayerProfile GetDonations(string memberId)
	{
		if (this.members.ContainsKey(memberId))
		{
			PlayerProfile playerProfile = this.members[memberId] as PlayerProfile;
			if (playerProfile != null)
			{
				return playerProfile;
			}
		}
		this.NewSocialRequest(SocialAction.GET, SocialObject.donations, memberId, null);
		return null;
	}
	/// <summary>
	/// Reset requests skip the availability and throttle checks in AllowRequest. A fields list
	/// passed here is excluded from the hash.
	/// </summary>
	public void ResetPlayer(List<string> fields = null)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>
		{
			{
				"superlucky",
				1
			}
		};
		if (fields != null)
		{
			dictionary.Add("fields", fields);
		}
		this.NewSocialRequest(SocialAction.UPDATE, SocialObject.reset, "me", dictionary);
	}
	public void SetPlayerProperties(PlayerMember member)
	{
		member.name = App.Player.Properties.profile_name;
		member.Avatar = App.Player.Properties.profile_avatar_id;
		member.fbid = App.Player.Properties.offline_fb_id;
	}
	/// <summary>
	/// Profile, reset, migrate and any other object share OnProfileResponse.
	/// </summary>
	public static string GetNotification(SocialObject sobj)
	{
		switch (sobj)
		{
		case SocialObject.follows:
			return OnFollowsResponse;
		case SocialObject.blocks:
			return OnBlockedResponse;
		case SocialObject.online:
			return OnOnlineResponse;
		case SocialObject.wall_posts:
			return OnWallPostResponse;
		case SocialObject.donations:
			return OnDonationsResponse;
		default:
			return OnProfileResponse;
		}
	}
	/// <summary>
	/// Every player counts as visible until a local profile is cached.
	/// </summary>
	public bool IsVisiblePlayer(string memberId)
	{
		if (this.GetCachedProfile("me") == null)
		{
			return true;
		}
		return (this.members["me"] as PlayerProfile).IsVisible(memberId);
	}
	public bool IsBlockedPlayer(string memberId)
	{
		return this.GetCachedProfile("me") != null && (this.members["me"] as PlayerProfile).IsBlockedMember(memberId);
	}
	public bool IsBlockingMe(string memberId)
	{
		return this.GetCachedProfile("me") != null && (this.members["me"] as PlayerProfile).IsBlockingMe(memberId);
	}
	public PlayerProfile GetCachedProfile(string memberId)
	{
		if (!this.members.ContainsKey(memberId))
		{
			return null;
		}
		return this.members[memberId] as PlayerProfile;
	}
	/// <summary>
	/// An existing entry is returned unchanged; the new data is used only when the id is not cached
	/// yet.
	/// </summary>
	public PlayerMember AddPlayerMember(JsonDictionary memberData)
	{
		string memberId = memberData.getString("m_id", string.Empty);
		if (memberId == null)
		{
			return null;
		}
		if (!this.members.ContainsKey(memberId))
		{
			this.members.Add(memberId, new PlayerMember(memberData));
		}
		return this.members[memberId];
	}
	/// <summary>
	/// Also empties the throttle history, so identical requests may be sent again immediately. The
	/// serializer counter and the online list are kept.
	/// </summary>
	public void ClearData()
	{
		this.members.Clear();
		this.requests.Clear();
		SocialManager.stats.ClearStats();
	}
	[FeatureAction]
	public int FriendsCount()
	{
		if (this.GetCachedProfile("me") == null)
		{
			return 0;
		}
		return this.GetCachedProfile("me").friends.Count();
	}
	private void OnServerImportResponded()
	{
		PlayerPrefs.DeleteKey(SocialManager.KEY_PROFILE_CONNECTED);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// One MD5 provider is created lazily and shared. Each of the 16 hash bytes becomes two
	/// lowercase hex digits, giving 32 characters; 0x0A becomes "0a".
	/// </summary>
	public static string Md5Sum(string strToEncrypt)
	{
		byte[] bytes = new UTF8Encoding().GetBytes(strToEncrypt);
		if (SocialManager.md5Provider == null)
		{
			SocialManager.md5Provider = new MD5CryptoServiceProvider();
		}
		byte[] hash = SocialManager.md5Provider.ComputeHash(bytes);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			stringBuilder.Append(Convert.ToString(hash[i], 16).PadLeft(2, '0'));
		}
		return stringBuilder.ToString().PadLeft(32, '0');
	}
	public static bool created = false;
	/// <summary>
	/// Keeps this object across scene loads, registers the manager with FD and subscribes to the
	/// "OnServerImportResponded" notification.
	/// </summary>
	private void Awake()
	{
		if (!SocialManager.created)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			base.transform.parent = null;
			MonoSingletonSelfGenerating<FD>.Instance.RegisterManager(this);
			NotificationCenter.DefaultCenter.AddObserver(this, "OnServerImportResponded");
		}
		else 
			UnityEngine.Object.Destroy(this.gameObject);
	}
	private void OnLevelWasLoaded()
	{
		// Gift notifications run only after scenes whose name contains "mainmenu", compared
		// case-insensitively.
		if (!Application.loadedLevelName.ToLower().Contains("mainmenu"))
		{
			return;
		}
		SocialManager.NewPlayerGifts.NotifyIfGiftingEnabled();
	}
	private void Start()
	{
		// Reading Donations creates the DonationsManager component on first access.
		if (SocialManager.Donations != null)
		{
			return;
		}
	}
}
