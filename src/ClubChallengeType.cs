/// <summary>What a club challenge counts.</summary>
public enum ClubChallengeType
{
	CLUB_POINTS
}
