using UnityEngine;

/// <summary>
/// A slot showing an avatar picture, the sprite "avatar_{id}" of its atlas.
/// </summary>
public class AvatarSlot : MonoBehaviour
{
	public UISprite avatarSprite;

	public void SetPlayerAvatarSprite()
	{
		avatarSprite.spriteName = "avatar_" + App.Player.Properties.profile_avatar_id;
	}
}
