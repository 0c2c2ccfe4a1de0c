using UnityEngine;

/// <summary>
/// The avatar pictures players choose from; a member without one is given a random one.
/// </summary>
public class AvatarManager : MonoSingletonSelfGenerating<AvatarManager>
{
	public int avatarCount = 24;

	public int GetRandomIndexAvatar()
	{
		return Random.Range(0, avatarCount);
	}
}
