using System;
using System.Linq;
using UnityEngine;

// The debug panel in the machine scene: the scene's instantiator makes it, a tap on DEBUG opens it,
// then a few of its buttons are tapped and what the labels, the player and the HUD show is printed.
// Last, a button that dispatches an event on a tap.
public static class DebugPanelScene
{
	static ScriptedDebugPanelContent content;

	public static void Run()
	{
		App.ForgetPlayer();
		EngineHost.LoadLevel("SlotMachine");
		UIAtlas symbols = new GameObject("Symbols").AddComponent<UIAtlas>();
		symbols.spriteList.Add(new UIAtlas.Sprite { name = "h1" });
		new GameObject("Debug").AddComponent<ScriptedDebugPanelInstantiator>().symbolsAtlas = symbols;
		EngineHost.Frame();
		EngineHost.Tap(GameObject.Find("Scripted Debug Panel/DEBUG"));
		content = ScriptedDebugPanel.Instance.Content;
		Console.WriteLine("sections: " + string.Join(", ", content.SectionsTable.transform.Cast<Transform>().Select(t => t.name)));

		Console.WriteLine("credits " + App.Player.credits + ", level " + App.Player.level);
		Tap("Player", "+50%");
		Tap("Player", " + ");
		Console.WriteLine("after +50% and level +: credits " + App.Player.credits + ", level " + App.Player.level);

		NiceButton reel = Tap("Reel Cheats", "??");
		EngineHost.Tap(reel.gameObject);
		Console.WriteLine("first reel set to " + reel.label.text);

		Tap("Date & Time", "+1");
		Console.WriteLine("simulated date " + DateTimeCheat.GetSimulatedDate());

		Tap("Debug HUDs", "Player Info HUD");
		EngineHost.Advance(1.1f);
		string hud = GameObject.Find("Scripted Debug Panel/Other Debugs/Random HUD").GetComponentInChildren<UILabel>().text;
		Console.WriteLine("player info HUD:\n  " + string.Join("\n  ", hud.Split('\n').Where(l => l.Length > 0).Take(6)));
		Tap("Date & Time", "RESET");

		GameObject button = new GameObject("GoalsButton");
		OnClickDispatchEvent click = button.AddComponent<OnClickDispatchEvent>();
		Program.Set(click, "eventName", "OpenGoals");
		click.AddEventListener("OpenGoals", button, e => Console.WriteLine("event " + e.eventName + " from " + e.dispatcher.name));
		EngineHost.Tap(button);
	}

	// Opens the section when closed and taps its button with this text.
	static NiceButton Tap(string section, string text)
	{
		CollapsableSection s = content.SectionsTable.transform.Find(section).GetComponent<CollapsableSection>();
		if (!s.isOpen)
		{
			EngineHost.Tap(s.header.gameObject);
		}
		NiceButton button = s.contentsTable.GetComponentsInChildren<NiceButton>().First(b => b.label.text == text);
		EngineHost.Tap(button.gameObject);
		return button;
	}
}
