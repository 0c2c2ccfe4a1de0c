/// <summary>The local player's relation to one other member.</summary>
public class Relations
{
	public bool IFollow { get; set; }

	public bool IsFollowingMe { get; set; }

	public bool IBlocked { get; set; }

	public bool BlockingMe { get; set; }

	public bool IsMyFriend
	{
		get
		{
			return IFollow && IsFollowingMe;
		}
	}
}
