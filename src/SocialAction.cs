/// <summary>What a social request does with its object; maps to GET, POST, PUT/POST and DELETE.</summary>
public enum SocialAction
{
	GET,
	CREATE,
	UPDATE,
	DELETE
}
