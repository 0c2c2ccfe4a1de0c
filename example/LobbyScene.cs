using System;
using System.Collections.Generic;
using UnityEngine;

// The lobby's machine tiles on the day the data file's dates are set around (2027-03-01, moved to by
// the date cheat): each tile is a MachineDisplayRoot with the usual displays, refreshed by
// MachineStateManager_03; then a locked and an unlocked tile are tapped.
public static class LobbyScene
{
	class Tile
	{
		public MachineDisplayRoot root;
		public UILabel level, release, available, countdown, jackpot;
		public GameObject comingSoon, isNew, vipEarly, levelLocked, trial;
	}

	static T Add<T>(GameObject parent, Action<T> setup = null) where T : Component
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = typeof(T).Name;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (setup != null)
		{
			setup(c);
		}
		go.SetActive(true);
		return c;
	}

	static UILabel Label(Component parent)
	{
		return NGUITools.AddChild(parent.gameObject).AddComponent<UILabel>();
	}

	static Tile Build(string machine, float x)
	{
		Tile t = new Tile();
		t.root = new GameObject(machine).AddComponent<MachineDisplayRoot>();
		t.root.MachineName = machine;
		t.root.transform.position = new Vector3(x, 0, 0);
		GameObject go = t.root.gameObject;
		Add<MachineButton>(go);
		Add<MachineTransitionTweenPushAway>(go);
		Add<DarkenOnLocked>(go);
		t.levelLocked = Add<MachineLevelLocked>(go, d => BasicsScene.Set(d, "levelLabel", t.level = Label(d))).gameObject;
		t.comingSoon = Add<MachineComingSoon>(go, d => { d.showActualDate = false; d.releaseDateLabel = t.release = Label(d); d.availableLabel = t.available = Label(d); }).gameObject;
		t.isNew = Add<MachineNew>(go).gameObject;
		t.vipEarly = Add<MachineVIPEarlyUnlock>(go, d => { d.vipLevelRequirementLabel = Label(d); d.releaseDateLabel = Label(d); }).gameObject;
		t.trial = Add<MachineNewTemporaryUnlock>(go, d => { d.newUnlockedForLabel = Label(d); d.unlockedTime = t.countdown = Label(d); }).gameObject;
		Add<MachineJackpot>(go, d => BasicsScene.Set(d, "uiJackPot", Add<UIJackpot>(d.gameObject, p => t.jackpot = p.label = Label(p))));
		return t;
	}

	static string Shows(Tile t)
	{
		List<string> parts = new List<string>();
		parts.Add(t.root.ButtonState.ToString());
		parts.Add(t.root.MachineState.LockedState.IsLocked() ? "dark" : "lit");
		if (t.levelLocked.activeSelf)
		{
			parts.Add("locked until level " + t.level.text);
		}
		if (t.comingSoon.activeSelf)
		{
			parts.Add(t.available.text + " " + t.release.text);
		}
		if (t.isNew.activeSelf)
		{
			parts.Add("NEW");
		}
		if (t.vipEarly.activeSelf)
		{
			parts.Add("VIP early access");
		}
		if (t.trial.activeSelf)
		{
			parts.Add("free trial " + t.countdown.text);
		}
		if (t.jackpot != null)
		{
			parts.Add("jackpot " + t.jackpot.text);
		}
		return string.Join(", ", parts);
	}

	public static void Run()
	{
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, (new DateTime(2027, 3, 1) - DateTime.UtcNow.Date).Days);
		App.Player.level = 5;
		new GameObject("MachineStateManager").AddComponent<MachineStateManager_03>();
		new GameObject("TransitionTweens").AddComponent<MachineTransitionTweenManager>();
		List<Tile> tiles = new List<Tile>();
		string[] machines = { "classic7s", "wildWest", "pharaoh", "frostQueen", "dragonGold", "monsterHunt", "royalVault" };
		for (int i = 0; i < machines.Length; i++)
		{
			tiles.Add(Build(machines[i], i * 300));
		}
		EngineHost.Frame();
		Console.WriteLine("lobby on " + DateTimeCheat.GetSimulatedDate() + ", player level " + App.Player.level + ", VIP " + DefaultHandler<VipHandler>.Instance.GetVIPLevel());
		foreach (Tile t in tiles)
		{
			Console.WriteLine("  " + t.root.MachineName + ": " + Shows(t));
		}

		Console.WriteLine("tap wildWest (locked):");
		EngineHost.Tap(tiles[1].root.GetComponentInChildren<MachineButton>().gameObject);
		Console.WriteLine("tap classic7s (available):");
		EngineHost.Tap(tiles[0].root.GetComponentInChildren<MachineButton>().gameObject);
		EngineHost.Advance(0.5f);
		Console.WriteLine("  wildWest pushed to x = " + tiles[1].root.GetComponentInChildren<MachineTransitionTweenPushAway>().transform.localPosition.x);
		EngineHost.Advance(0.6f);
		Console.WriteLine("  loaded level " + Application.loadedLevelName + " with machine " + LevelManager.CurrentLevel.displayName);
	}
}
