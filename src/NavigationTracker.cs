using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screens the player went through in this scene (type, the id shown, the profile tab), newest
/// last and at most maxScreens; showing the same screen again adds nothing.
/// </summary>
public class NavigationTracker : MonoSingleton<NavigationTracker>
{
	public int maxScreens = 10;

	private List<string> screens = new List<string>();

	public void AddScreen(ScreenType type, string id, ProfileTab tab)
	{
		string screen = type + " " + id + " " + tab;
		if (screens.Count > 0 && screens[screens.Count - 1] == screen)
		{
			return;
		}
		screens.Add(screen);
		if (screens.Count > maxScreens)
		{
			screens.RemoveAt(0);
		}
		Debug.Log("NavigationTracker: " + screen);
	}
}
