using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the daily goal definitions that the goal sets add. A goal with the identifier and tier of
/// one already held replaces it, so loading a set again does not duplicate its goals.
/// </summary>
public class DailyGoalsManager : MonoSingletonSelfGenerating<DailyGoalsManager>
{
	private List<GoalInfo> goals = new List<GoalInfo>();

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
}
