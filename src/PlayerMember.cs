/*
 * Holds a player's public identity (avatar, name, vip level, ids) and moves it between JSON-style
 * dictionaries and other member objects. LoadData reads a record, encode writes a subset back, and
 * the copy constructor and Clone duplicate an instance. Equality and hashing go through MemberId,
 * which falls back to the "me" key for the local player.
 */
using System;
using System.Collections.Generic;
using pririto.storage;

public class PlayerMember : IProfileCellData {

    protected string memberId = null;

    public const string avatarKey = "avatar";
    public const string fbidKey = "fbid";
    public const string meKey = "me";
    public const string memberIdKey = "m_id";
    public const string nameKey = "name";
    public const string vipKey = "vip";
    public const string vipPointsGiftedKey = "vip_points_gifted";
    public const string achievementLevelKey = "achievement_level";

    /// <summary>
    /// -1 marks an unset avatar; once the Avatar setter has run, -1 is never left stored.
    /// </summary>
    int avatar = -1;
    public int Avatar {	
		get { 
            return avatar;
        }
		// A -1 value leaves the current avatar alone, and a still-unset avatar gets a random
		// index: setting -1 on a new member picks a random one, setting 5 stores 5, and a later -1
		// keeps 5.
		set {
            if (value != -1) {
                avatar = value;
            }
            if (avatar == -1) {
                avatar = AvatarManager.Instance.GetRandomIndexAvatar();
            }
		}
	}

    public string fbid { get; set; }

    public bool me { get; set; }

    /// <summary>
    /// Prefers the stored id, then "me" for the local player, else null; two members with no id
    /// that aren't the local player therefore compare equal.
    /// </summary>
    public string MemberId {
        get {
            if (string.IsNullOrEmpty(memberId) == false) {
                return memberId;
            }
            if (me == true) {
                return meKey;
            }
            return null;
        }
    }

    public string name { get; set; }

    public int vip { get; set; }

    public int vipPointsRewarded { get; set; }

    public PlayerMember() {
    }

    public PlayerMember(PlayerMember otherMember) {
        LoadData(otherMember);
    }

    public PlayerMember(Dictionary<string, object> data) {
        LoadData(data);
    }

    public PlayerMember(JsonDictionary data) {
        LoadData(data);
    }

    /// <summary>
    /// Goes through the Avatar setter, so a -1 source avatar is replaced randomly; AchievementLevel
    /// and isNew are not copied.
    /// </summary>
    protected void LoadData(PlayerMember otherMember) {
        Avatar = otherMember.avatar;
        fbid = otherMember.fbid;
        me = otherMember.me;
        memberId = otherMember.memberId;
        name = otherMember.name;
        vip = otherMember.vip;
        vipPointsRewarded = otherMember.vipPointsRewarded;
    }

    public void LoadData(Dictionary<string, object> dataInput) {
        JsonDictionary data = new JsonDictionary(dataInput);
        LoadData(data);
    }

    public virtual void LoadData(JsonDictionary data) {
        // A missing avatar key gives 0, not a random avatar, since only -1 triggers randomization.
        Avatar = data.getInt(PlayerMember.avatarKey, 0);
        fbid = data.getString(PlayerMember.fbidKey, string.Empty);
        me = data.getBool(PlayerMember.meKey);
        memberId = data.getString(PlayerMember.memberIdKey, string.Empty);
        name = data.getString(PlayerMember.nameKey, string.Empty);
        // vip is kept at 1 or more: a stored 0 or a missing key becomes 1, while 3 stays 3.
        vip = Math.Max(data.getInt(PlayerMember.vipKey, 0), 1);
        vipPointsRewarded = data.getInt(PlayerMember.vipPointsGiftedKey, 0);
        AchievementLevel = data.getInt(PlayerMember.achievementLevelKey, 0);

        // Runs after the id is read, so the local player's id is replaced by the "me" key.
        if (me == true) {
            memberId = meKey;
        }
    }

    /// <summary>
    /// Writes the raw memberId field rather than MemberId and leaves out vipPointsRewarded and
    /// AchievementLevel, so those load back as 0 from this output.
    /// </summary>
    public virtual Dictionary<string, object> encode() {
        Dictionary<string, object> dataOutput = new Dictionary<string, object>();
        dataOutput.Add(PlayerMember.avatarKey, this.Avatar);
        dataOutput.Add(PlayerMember.fbidKey, this.fbid);
        dataOutput.Add(PlayerMember.meKey, this.me);
        dataOutput.Add(PlayerMember.memberIdKey, this.memberId);
        dataOutput.Add(PlayerMember.nameKey, this.name);
        dataOutput.Add(PlayerMember.vipKey, this.vip);
        return dataOutput;
    }

    /// <summary>
    /// Copies the same fields encode writes and constructs a plain PlayerMember, so fields of
    /// derived types are not carried over.
    /// </summary>
    public virtual PlayerMember Clone() {
        return new PlayerMember {
            Avatar = Avatar,
            fbid = fbid,
            me = me,
            memberId = memberId,
            name = name,
            vip = vip
        };
    }

    #region Object Overloads

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        var member = obj as PlayerMember;
        if (member == null) {
            return false;
        }
        return string.Equals(MemberId, member.MemberId);
    }

    public bool Equals(PlayerMember member) {
        if (member == null) {
            return false;
        }
        return string.Equals(MemberId, member.MemberId);
    }

    public override int GetHashCode() {
        return this.MemberId == null ? 0 : this.MemberId.GetHashCode();
    }

    public override string ToString() {
        return string.Format("[PlayerMember me: {0} id:{1} avatar:{2} name:{3} fbid:{4}]", this.me, this.memberId, Avatar, this.name, this.fbid);
    }

    #endregion

    #region IProfileCellData implementation

    public ProfileCellType cellType {
        get {
            return ProfileCellType.PLAYER;
        }
    }

	public bool isNew { get; set; }

    public int AchievementLevel { get; set; }

	#endregion

}
