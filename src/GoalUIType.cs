/// <summary>
/// How a daily goal is shown in the goals UI.
/// </summary>
public enum GoalUIType
{
	Text
}
