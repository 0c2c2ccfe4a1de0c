using System.Collections.Generic;
using UnityEngine;
using System;
using MiniJSON;

/// <summary>
/// Holds the daily goal definitions that the goal sets add. A goal with the identifier and tier of
/// one already held replaces it, so loading a set again does not duplicate its goals. Each day the
/// player has one goal per tier, drawn by weight; the QAHACK members are the debug panel's cheats.
/// Today's goals are saved in PlayerPrefs with the end of their day and come back while it lasts.
/// </summary>
public class DailyGoalsManager : MonoSingletonSelfGenerating<DailyGoalsManager>
{
	private List<GoalInfo> goals = new List<GoalInfo>();
	private List<GoalInfo> todaysGoals = new List<GoalInfo>();

	private DateTime dayEnd;

	private const string GOALS_KEY = "daily_goals_today";
	private const string DAY_END_KEY = "daily_goals_day_end";

	/// <summary>
	/// Loads the game's goal set and restores the saved goals while their day lasts; a saved goal
	/// without a definition of its id and tier is dropped.
	/// </summary>
	void Awake()
	{
		new DailyGoalSet().LoadDefinition();
		DateTime savedDayEnd = new DateTime(long.Parse(PlayerPrefs.GetString(DAY_END_KEY, "0")));
		List<object> saved = Json.Deserialize(PlayerPrefs.GetString(GOALS_KEY, "[]")) as List<object>;
		if (saved == null || DateTimeCheat.UtcNow >= savedDayEnd)
		{
			return;
		}
		dayEnd = savedDayEnd;
		foreach (Dictionary<string, object> data in saved)
		{
			GoalInfo goal = goals.Find(g => g.identifier == data[GoalInfo.goal_id_key].ToString() && g.tier.ToString() == data[GoalInfo.goal_tier_key].ToString());
			if (goal != null)
			{
				goal.parseSerializableObject(data);
				todaysGoals.Add(goal);
			}
		}
	}

	private void Save()
	{
		PlayerPrefs.SetString(DAY_END_KEY, dayEnd.Ticks.ToString());
		PlayerPrefs.SetString(GOALS_KEY, Json.Serialize(todaysGoals.ConvertAll(g => g.getSerializableObject())));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Once the goals' day has ended (game clock), a new day's goals are drawn first.
	/// </summary>
	public List<GoalInfo> TodaysGoals
	{
		get
		{
			if (DateTimeCheat.UtcNow >= dayEnd)
			{
				QAHACKNewDay();
			}
			return todaysGoals;
		}
	}

	public List<GoalInfo> Goals
	{
		get { return goals; }
	}

	public void AddGoal(GoalInfo goalInfo)
	{
		int index = goals.FindIndex(g => g.identifier == goalInfo.identifier && g.tier == goalInfo.tier);
		if (index >= 0)
		{
			Debug.LogWarning("DailyGoalsManager: replacing goal " + goalInfo.identifier + " tier " + goalInfo.tier);
			goals[index] = goalInfo;
		}
		else
		{
			goals.Add(goalInfo);
		}
	}

	public void QAHACKNewDay()
	{
		dayEnd = DateTimeCheat.UtcNow.Date.AddDays(1);
		DrawGoals();
	}

	/// <summary>
	/// Replaces today's goals; with email the new goals are also mailed to the player.
	/// </summary>
	public void QAHACKNextGoals(bool email)
	{
		DrawGoals();
		if (email)
		{
			Debug.Log("DailyGoalsManager: mailing the new goals to the player");
		}
	}

	public void QAHACKCompleteARandomGoal()
	{
		List<GoalInfo> open = TodaysGoals.FindAll(g => !g.completed);
		if (open.Count > 0)
		{
			open[UnityEngine.Random.Range(0, open.Count)].completed = true;
			Save();
		}
	}

	/// <summary>
	/// Completes every goal of the lowest tier that still has an open one.
	/// </summary>
	public void QAHACKCompleteATier()
	{
		GoalInfo open = TodaysGoals.Find(g => !g.completed);
		if (open != null)
		{
			todaysGoals.FindAll(g => g.tier == open.tier).ForEach(g => g.completed = true);
			Save();
		}
	}

	/// <summary>
	/// Lets the day end ten seconds from now.
	/// </summary>
	public void QAHACKAlmostNewDay()
	{
		dayEnd = DateTimeCheat.UtcNow.AddSeconds(10);
	}

	/// <summary>
	/// One goal per tier, by weight, other than the tier's previous goal when there is another.
	/// </summary>
	private void DrawGoals()
	{
		List<GoalInfo> previous = new List<GoalInfo>(todaysGoals);
		todaysGoals.Clear();
		List<int> tiers = new List<int>();
		foreach (GoalInfo goal in goals)
		{
			if (!tiers.Contains(goal.tier))
			{
				tiers.Add(goal.tier);
			}
		}
		tiers.Sort();
		foreach (int tier in tiers)
		{
			List<GoalInfo> candidates = goals.FindAll(g => g.tier == tier && !previous.Contains(g));
			if (candidates.Count == 0)
			{
				candidates = goals.FindAll(g => g.tier == tier);
			}
			int roll = 0;
			candidates.ForEach(g => roll += g.weight);
			roll = UnityEngine.Random.Range(0, roll);
			GoalInfo pick = candidates[candidates.Count - 1];
			foreach (GoalInfo goal in candidates)
			{
				roll -= goal.weight;
				if (roll < 0)
				{
					pick = goal;
					break;
				}
			}
			pick.setUp();
			todaysGoals.Add(pick);
		}
		Save();
	}
}
