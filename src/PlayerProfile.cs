/*
 * Extends a player member with profile stats, club data, wall posts, donor lists and a per-member
 * table of social relations. LoadData layers the profile fields over the base member fields.
 * Relations are stored by member id and created lazily by the Set methods; the follower, following
 * and friend lists resolve those ids to cached members and hide anyone the local profile blocks or
 * is blocked by, while the two block lists skip that filter. PlayerProfileSceneManager reads
 * LastUpdate as its sync time and sets needToUpdate when the lobby loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pririto.storage;

public class PlayerProfile : PlayerMember {
	public const string BestBalanceKey = "balance";
	public const string BiggestWinKey = "win";

	public const string locationKey = "location";
	string location = "Slotsville, USA";

	public const string vipPointsKey = "vip_points";
	public const string currentBalanceKey = "current_balance";
	public const string monthlyKey = "monthly";
	public const string lifetimeKey = "total_received_donations";

    public const string clubNameKey = "club_name";
    public const string clubPublicIdKey = "club_public_id";
    public const string clubRankKey = "club_previous_rank";
    public const string clubMemberRankKey = "member_previous_rank";
    public const string levelKey = "level";
    public const string experienceKey = "experience";

	public decimal bestBalance { get; set; }

	public decimal biggestWin { get; set; }

	public decimal currentBalance { get; set; }

	public int vipPoints { get; set; }

	public string Location {
		get {
			return location;
		}
		// A blank or whitespace-only value falls back to the default location; LoadData writes the
		// field directly, so a missing location key loads as an empty string instead.
		set {
			if (string.IsNullOrEmpty (value.Trim ())) {
                value = "Slotsville, USA";
			}
			location = value;
		}
	}

    public int level {
        get;
        set;
    }
    public decimal experience { get; set; }

	public decimal monthlyDonationReceivedByPlayer { get; set; }
	public decimal lifetimeDonationReceivedByPlayer { get; set; }

	DateTime lastUpdate = DateTime.MinValue;

	/// <summary>
	/// Stays DateTime.MinValue unless set; PlayerProfileSceneManager copies it into its last-sync
	/// time after a successful profile response.
	/// </summary>
	public DateTime LastUpdate {
		get {
			return lastUpdate;
		}
		set {
			lastUpdate = value;
		}
	}

    public bool needToUpdate { get; set; }

    public string ClubName { get; set; }
    public string ClubPublicId { get; set; }
    public int ClubRank { get; set; }
    public int ClubMvp { get; set; }

	public PlayerProfile() {
	}

    /// <summary>
    /// Only the id is set, so MemberId returns it even though me stays false.
    /// </summary>
    public PlayerProfile(string memberId) {
        this.memberId = memberId;
    }

	public PlayerProfile(PlayerMember member) : base(member) {
	}

    #region Relations
    //Need explicit delegate definitions early since generic inline methods don't work in versions below Mono 3.1
    delegate bool RelationEvaluation(Relations relation);

    /// <summary>
    /// Visibility is judged from the cached local profile, so a follower that profile blocked, or
    /// who blocks it, is left out of the list.
    /// </summary>
    public List<PlayerMember> followers {
		get {
            return CalculateList(relationTester => relationTester.IsFollowingMe, SocialManager.Instance.GetCachedProfile(meKey));
		}
	}

	public List<PlayerMember> following {
		get {
            return CalculateList(relationTester => relationTester.IFollow, SocialManager.Instance.GetCachedProfile(meKey));
		}
	}

	public List<PlayerMember> friends {
		get {
			return CalculateList(relationTester => relationTester.IsMyFriend, SocialManager.Instance.GetCachedProfile(meKey));
		}
	}

	/// <summary>
	/// No viewer is passed, so this list is not filtered by IsVisible; for the local profile that
	/// filter would drop every blocked member.
	/// </summary>
	public List<PlayerMember> blocked {
		get {
			return CalculateList(relationTester => relationTester.IBlocked, null);
		}
	}

	public List<PlayerMember> blockers {
		get {
			return CalculateList(relationTester => relationTester.BlockingMe, null);
		}
	}

	/// <summary>
	/// Keyed by member id; an entry can outlive its flags, since the Clear methods reset flags
	/// while only ClearRelations removes entries.
	/// </summary>
	Dictionary<string, Relations> relations = new Dictionary<string, Relations>();

	#endregion


	#region WallPost

	List<WallPost> wallPosts = new List<WallPost>();

	/// <summary>
	/// Returns the stored list itself, and the setter keeps the caller's list as given, so edits
	/// through either side are shared.
	/// </summary>
	public List<WallPost> WallPosts {
		get {
			return wallPosts;
		}
		set {
			wallPosts = value;
		}
	}

	#endregion

	#region Donations

	/// <summary>
	/// Both donor lists follow the same rule as WallPosts: getters hand out the stored list and
	/// setters keep the given list as is.
	/// </summary>
	List<Donor> lifetimeDonors = new List<Donor>();
	List<Donor> monthlyDonors = new List<Donor>();

	public List<Donor> LifeTimeDonors {
		get {
			return lifetimeDonors;
		}
		set {
			lifetimeDonors = value;
		}
	}

	public List<Donor> MonthlyDonors {
		get {
			return monthlyDonors;
		}
		set {
			monthlyDonors = value;
		}
	}

	#endregion

	/// <summary>
	/// Base fields load first, so vip, me and the id are settled before the profile keys are read;
	/// any missing key gives 0 or an empty string.
	/// </summary>
	public override void LoadData(JsonDictionary data) {
		base.LoadData(data);
		bestBalance = data.getDecimal(PlayerProfile.BestBalanceKey, 0);
		biggestWin = data.getDecimal(PlayerProfile.BiggestWinKey, 0);
		location = data.getString(PlayerProfile.locationKey, string.Empty);
		vipPoints = data.getInt(PlayerProfile.vipPointsKey, 0);
		currentBalance = data.getDecimal(PlayerProfile.currentBalanceKey, 0);
        monthlyDonationReceivedByPlayer = data.getDecimal(PlayerProfile.monthlyKey, 0);
        ClubName = data.getString(clubNameKey, string.Empty);
        ClubPublicId = data.getString(clubPublicIdKey, string.Empty);
        ClubRank = data.getInt(clubRankKey, 0);
        ClubMvp = data.getInt(clubMemberRankKey, 0);

        level = data.getInt(PlayerProfile.levelKey, 0);
        experience = data.getDecimal(PlayerProfile.experienceKey, 0);
        lifetimeDonationReceivedByPlayer = data.getDecimal(PlayerProfile.lifetimeKey,0);
	}

	#region Relation Methods

	/// <summary>
	/// Each Clear method resets one flag across all entries but keeps the entries, so GetRelation
	/// still finds the id and falls through to "Other" when no flag remains.
	/// </summary>
	public void ClearBlocks() {
		foreach (var relation in relations.Values) {
			relation.IBlocked = false;
		}
	}

	public void ClearBlockingMe() {
		foreach (var relation in relations.Values) {
			relation.BlockingMe = false;
		}
	}

	public void ClearFollowers() {
		foreach (var relation in relations.Values) {
			relation.IsFollowingMe = false;
		}
	}

	public void ClearFollowing() {
		foreach (var relation in relations.Values) {
			relation.IFollow = false;
		}
    }

    public void ClearRelations() {
        relations.Clear();
    }

    /// <summary>
    /// Each Set method creates the entry on first use, even when the value being set is false.
    /// </summary>
    public void SetBlocked(string memberId, bool value) {
        var relation = FindOrCreateRelations(memberId);
        relation.IBlocked = value;
    }

    public void SetFollowing(string memberId, bool value) {
        var relation = FindOrCreateRelations(memberId);
        relation.IFollow = value;
    }

    public void SetIsFollowingMe(string memberId, bool value) {
        var relation = FindOrCreateRelations(memberId);
        relation.IsFollowingMe = value;
    }

    public void SetIsBlockingMe(string memberId, bool value) {
        var relation = FindOrCreateRelations(memberId);
        relation.BlockingMe = value;
    }

    /// <summary>
    /// Hidden if either side blocks; an id with no entry counts as visible.
    /// </summary>
    public bool IsVisible(string memberId)
    {
        if (IsBlockedMember(memberId))
            return false;
        if (IsBlockingMe(memberId))
            return false;
        return true;
    }

    public bool IsBlockedMember(string memberId) {
		if (relations.ContainsKey(memberId) == false) {
			return false;
		}
		return relations[memberId].IBlocked;
	}

	public bool IsBlockingMe(string memberId) {
		if (relations.ContainsKey(memberId) == false) {
			return false;
		}
		return relations[memberId].BlockingMe;
	}

	public bool IsFollowingMember(string memberId) {
		if (relations.ContainsKey(memberId) == false) {
			return false;
		}
		return relations[memberId].IFollow;
	}

	public bool IsFollowerMember(string memberId) {
		if (relations.ContainsKey(memberId) == false) {
			return false;
		}
		return relations[memberId].IsFollowingMe;
	}

	public bool IsFriend(string memberId) {
		if (relations.ContainsKey(memberId) == false) {
			return false;
		}
		return relations[memberId].IsMyFriend;
	}

    /// <summary>
    /// Checks in the order friends, following, follower: an entry with IsMyFriend and IFollow both
    /// true returns "friends", and an unknown id returns "Other".
    /// </summary>
    public string GetRelation(string memberId) {
        if (relations.ContainsKey(memberId) == false) {
            return "Other";
        }
        if (IsFriend(memberId))
            return "friends";
        if (IsFollowingMember(memberId))
            return "following";
        if (IsFollowerMember(memberId))
            return "follower";
        return "Other";
    }

	/// <summary>
	/// Stores a new Relations under the id and returns that same object, so later lookups and Set
	/// calls act on it.
	/// </summary>
	private Relations FindOrCreateRelations(string memberId) {
		if (relations.ContainsKey(memberId)) {
			return relations[memberId];
		}
		var rel = new Relations();
		relations[memberId] = rel;
		return relations[memberId];
	}

	/// <summary>
	/// Tests the predicate on each entry, resolves matching ids through SocialManager's member
	/// cache, and skips ids the viewer can't see; output order follows the dictionary's
	/// enumeration.
	/// </summary>
	private List<PlayerMember> CalculateList(RelationEvaluation evaluation, PlayerProfile viewer = null) {
		var relativesList = relations.Where(r => evaluation(r.Value));
        var members = new List<PlayerMember>();

        relativesList.Select(r => r.Key).ToList().ForEach(memberId => {
            var member = SocialManager.Instance.GetCachedMember(memberId,true);

            if (viewer != null)
            {
                var targetIsVisible = viewer.IsVisible(memberId);
                if (!targetIsVisible)
                    return;
            }

            members.Add(member);
        });
        return members;
	}

	#endregion

	#region Object Overloads

	/// <summary>
	/// Uses MemberId rather than the field, so a local profile with no stored id prints "me".
	/// </summary>
	public override string ToString() {
		return string.Format("[PlayerProfile id:{0} avatar:{1} name:{2} fbid:{3}]", MemberId, Avatar, name, fbid);
	}
    #endregion
}
