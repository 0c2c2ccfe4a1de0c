/// <summary>Why the player earned club points.</summary>
public enum ContributionCondition
{
	BIG_WIN,
	BONUS_COLLECT,
	FLUSH_OR_BETTER,
	LEVEL_UP,
	PURCHASE_PACKAGE
}
