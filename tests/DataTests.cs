/*
 * Checks game data classes whose state lives in PlayerPrefs or in serialized dictionaries: a
 * once-per-day average, randomized goal values and rewards, saving and restoring a goal, and the
 * daily goal set that persists across a restart. Stored timestamps and the cheat day key let the
 * tests move time without waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;
using Xunit;

public class DataTests : EngineTest
{
	static void StampDaysAgo(string name, double days)
	{
		// Writes the stored JSON that records when the named event was last updated, setting that
		// time the given number of days back.
		PlayerPrefs.SetString("daily_event_component_" + name, Json.Serialize(new Dictionary<string, object> { { "updatedAt", DateTime.UtcNow.AddDays(-days) } }));
	}

	[Fact]
	public void S7_AveragesAtMostOneValuePerDay()
	{
		DailyAverageCalculator calc = new DailyAverageCalculator("spins");
		Assert.True(calc.IsTracked);
		calc.Calculate(100f);
		// A first value on the same day is not averaged, so the average stays 0.
		Assert.Equal(0f, calc.Average);

		StampDaysAgo("spins", 1.1);
		calc = new DailyAverageCalculator("spins");
		calc.Calculate(10f);
		calc.Calculate(100f);
		// With the last update 1.1 days back, 10 counts and the 100 right after it does not,
		// giving 10. After another stamp 2 days back, 20 counts too: (10 + 20) / 2 = 15.
		Assert.Equal(10f, calc.Average);

		StampDaysAgo("spins", 2);
		new DailyAverageCalculator("spins").Calculate(20f);
		Assert.Equal(15f, new AverageEventCalculator("spins").Average);
		Assert.True(new DailyAverageCalculator("spins").IsTracked);
	}

	static GoalInfo Goal(string range, int tier = 1)
	{
		return new GoalInfo("spin_x", tier, rewards: new decimal[] { 100, 200 }, range: range, parameters: new[] { "machine", "", "bet" });
	}

	[Fact]
	public void S8_GoalRangesAndRewards()
	{
		HashSet<decimal> seen = new HashSet<decimal>();
		HashSet<decimal> rewards = new HashSet<decimal>();
		// 300 draws make it near certain that every value in 5 to 7 and both rewards turn up.
		for (int i = 0; i < 300; i++)
		{
			GoalInfo g = Goal("5-7");
			g.setUp();
			seen.Add(g.currentGoalValue);
			rewards.Add(g.currentReward);
		}
		Assert.Equal(new HashSet<decimal> { 5, 6, 7 }, seen);
		Assert.Equal(new HashSet<decimal> { 100, 200 }, rewards);

		GoalInfo list = Goal("3,9");
		list.setUp();
		Assert.Contains(list.currentGoalValue, new decimal[] { 3, 9 });
		GoalInfo single = Goal("-5");
		single.setUp();
		Assert.Equal(-5m, single.currentGoalValue);
		// A leading minus gives one negative value, not a range, and the empty parameter name is
		// left out of the keys.
		Assert.Equal(new List<string> { "machine", "bet" }, single.ParameterKeys);
	}

	[Fact]
	public void S8_GoalSavesAndRestoresOnlyItsOwnData()
	{
		GoalInfo g = Goal("1000");
		g.setUp();
		g.challengeId = 12;
		g.completed = true;
		g.parameters["machine"] = "aztec";
		string saved = Json.Serialize(g.getSerializableObject());

		GoalInfo restored = Goal("1");
		restored.parseSerializableObject((Dictionary<string, object>)Json.Deserialize(saved));
		Assert.Equal(1000m, restored.currentGoalValue);
		Assert.Equal(g.currentReward, restored.currentReward);
		Assert.Equal(12, restored.challengeId);
		Assert.True(restored.completed);
		Assert.Equal("aztec", restored.parameters["machine"]);

		GoalInfo otherTier = Goal("1", tier: 2);
		otherTier.parseSerializableObject((Dictionary<string, object>)Json.Deserialize(saved));
		// A saved goal of another tier is refused with a logged mismatch and leaves challengeId
		// and completed at their defaults.
		Assert.Equal(0, otherTier.challengeId);
		Assert.False(otherTier.completed);
		Assert.Contains(EngineHost.Logs, l => l.Contains("does not coincide"));
	}

	[Fact]
	public void S8_TodaysGoalsLastTheirDayOverARestart()
	{
		Func<GoalInfo, string> shown = g => g.identifier + g.currentGoalValue + "/" + g.currentReward + g.completed;
		List<GoalInfo> today = new List<GoalInfo>(DailyGoalsManager.Instance.TodaysGoals);
		Assert.Equal(new[] { 1, 2, 3 }, today.Select(g => g.tier));
		DailyGoalsManager.Instance.QAHACKCompleteARandomGoal();
		Assert.Single(today, g => g.completed);

		UnityEngine.Object.Destroy(DailyGoalsManager.Instance.gameObject);
		EngineHost.Frame();
		// Destroying the manager and running a frame gives a new instance, which must show the
		// same goals, values, rewards and completion.
		Assert.Equal(today.Select(shown), DailyGoalsManager.Instance.TodaysGoals.Select(shown));

		// Setting the cheat day key to 1 moves to the next day, whose goals share no identifier
		// with today's.
		PlayerPrefs.SetInt(DateTimeCheat.DAYS_KEY, 1);
		Assert.Empty(DailyGoalsManager.Instance.TodaysGoals.Select(g => g.identifier).Intersect(today.Select(g => g.identifier)));
	}
}
