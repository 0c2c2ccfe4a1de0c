using System;
using UnityEngine;

// Free spins bars, the loading animation, a daily goal and a tap that dispatches an event.
public static class BasicsScene
{
	public static void Run()
	{
		GameObject hud = new GameObject("FreeSpinStatusBar");
		FreeSpinStatusBar status = hud.AddComponent<FreeSpinStatusBar>();
		status.spinsRemainingLabel = hud.AddComponent<UILabel>();
		status.moreSpinsRemainingLabel = new UILabel[0];
		CountUpLabel won = NGUITools.AddChild(hud).AddComponent<CountUpLabel>();
		won.label = won.gameObject.AddComponent<UILabel>();
		status.spinsTotalWonLabel = new[] { won };
		status.SetSpinsRemainingLabel(10);
		status.SetTotalWinLabel(2500m);
		EngineHost.Advance(0.5f);
		Console.WriteLine("free spins left: " + status.spinsRemainingLabel.text + ", won so far: " + won.label.text);
		EngineHost.Advance(1f);
		Console.WriteLine("won at the end: " + won.label.text);

		GameObject loading = new GameObject("Loading");
		loading.SetActive(false);
		LoadingAnimation anim = loading.AddComponent<LoadingAnimation>();
		GameObject[] slots = new GameObject[4];
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = NGUITools.AddChild(loading);
			slots[i].transform.localPosition = new Vector3(i * 20, 0, 0);
		}
		GameObject light = NGUITools.AddChild(loading);
		Set(anim, "darkened", slots);
		Set(anim, "lightened", light);
		loading.SetActive(true);
		for (int step = 0; step < 3; step++)
		{
			EngineHost.Advance(0.5f);
			Console.WriteLine("loading highlight at x = " + light.transform.localPosition.x);
		}

		MonoSingletonSelfGenerating<DailyGoalsManager>.Instance.AddGoal(new GoalInfo("spin_times", 1, reward: 500m, range: "10-20"));
		Console.WriteLine("daily goals: " + MonoSingletonSelfGenerating<DailyGoalsManager>.Instance.Goals.Count);

		GameObject button = new GameObject("GoalsButton");
		OnClickDispatchEvent click = button.AddComponent<OnClickDispatchEvent>();
		Set(click, "eventName", "OpenGoals");
		MonoSingletonSelfGenerating<DailyGoalsManager>.Instance.AddEventListener("OpenGoals", button, e => Console.WriteLine("event " + e.eventName + " from " + e.dispatcher.name));
		EngineHost.Tap(button);
	}

	// Sets a [SerializeField] private field, as the inspector does.
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
	}
}
