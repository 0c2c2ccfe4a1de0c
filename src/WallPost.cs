/*
 * Represents a wall post: the poster's member fields come from SocialManager's member cache by id,
 * then the message text and integer timestamp are read from the post record.
 */
using pririto.storage;

public class WallPost : PlayerMember {

    public const string messageKey = "message";
    public const string timestampKey = "timestamp";
    public const string posterKey = "poster";

    public string message { get; set; }

    public int timestamp { get; set; }

    public WallPost() {
    }

    /// <summary>
    /// base.LoadData is not called, so the poster fields come only from the cached member, never
    /// from this record.
    /// </summary>
    public override void LoadData(JsonDictionary data) {
        string posterId = data.getString(WallPost.posterKey, string.Empty);
        if (posterId != null) {
            LoadData(SocialManager.Instance.GetCachedMember(posterId,true));
        }
        message = data.getString(WallPost.messageKey, string.Empty);
        timestamp = data.getInt(WallPost.timestampKey, 0);
    }

    public override string ToString() {
        return string.Format("[WallPost Message:{0} TimeStamp {1}]", this.message, this.timestamp);
    }
}
