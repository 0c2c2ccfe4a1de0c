/// <summary>The object of a social request; the name is the last part of its URL (/api/social/{name}).</summary>
public enum SocialObject
{
	profile,
	follows,
	blocks,
	wall_posts,
	donations,
	online,
	reset,
	migrate
}
