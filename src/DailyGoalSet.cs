/// <summary>
/// The game's daily goals: three tiers, of which the player gets one goal each day.
/// </summary>
public class DailyGoalSet : GoalSet
{
	public override void LoadDefinition()
	{
		AddGoal(new GoalInfo("spin_times", 1, weight: 20, reward: 500, range: "50-100", defaultDescription: "Spins"));
		AddGoal(new GoalInfo("win_times", 1, reward: 500, range: "10,15,20", defaultDescription: "Wins"));
		AddGoal(new GoalInfo("max_bet_spins", 2, rewards: new decimal[] { 1000, 1500 }, range: "10-20", defaultDescription: "Spins at max bet"));
		AddGoal(new GoalInfo("big_wins", 2, rewards: new decimal[] { 1000, 1500 }, range: "2,3", defaultDescription: "Big wins"));
		AddGoal(new GoalInfo("win_credits", 3, rewards: new decimal[] { 2500, 5000 }, range: "50000,100000", defaultDescription: "Credits won"));
		AddGoal(new GoalInfo("level_up", 3, weight: 5, reward: 5000, range: "1", defaultDescription: "Levels gained"));
	}
}
