/// <summary>Screens the NavigationTracker records.</summary>
public enum ScreenType
{
	ClubScene
}
