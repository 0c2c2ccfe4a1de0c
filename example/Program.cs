using System;
using System.Reflection;
using UnityEngine;

// Plays the engine's part: builds each scene in code, runs its frames and taps, prints what it shows.
public static class Program
{
	public static void Main(string[] args)
	{
		Run("machine", MachineScene.Run);
		Run("lobby", LobbyScene.Run);
		Run("profile and club", SocialClubScene.Run);
		Run("profile button and club screen", ProfileClubScene.Run);
		Run("store", StoreScene.Run);
		Run("debug panel", DebugPanelScene.Run);
	}

	static void Run(string name, Action scene)
	{
		Console.WriteLine("== " + name);
		EngineHost.Reset();
		scene();
	}

	// Sets a [SerializeField] private field, as the inspector does.
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
