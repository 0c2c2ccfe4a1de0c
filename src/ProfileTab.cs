/// <summary>Tab the profile screen opens on.</summary>
public enum ProfileTab
{
	Profile
}
