using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The popup that shows the daily goals: when shown, each label (one per goal, set in the inspector)
/// gets its goal's description, goal value, reward and whether it is completed.
/// </summary>
public class DailyGoalsPopup : MonoBehaviour
{
	public UILabel[] goalLabels;

	void OnEnable()
	{
		List<GoalInfo> goals = DailyGoalsManager.Instance.TodaysGoals;
		for (int i = 0; i < goalLabels.Length && i < goals.Count; i++)
		{
			GoalInfo goal = goals[i];
			string description = string.IsNullOrEmpty(goal.description) ? goal.defaultDescription : goal.description;
			goalLabels[i].text = description + ": " + goal.currentGoalValue + ", reward " + goal.currentReward + (goal.completed ? ", completed" : "");
		}
	}
}
