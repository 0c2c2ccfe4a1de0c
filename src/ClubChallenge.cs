/// <summary>
/// Today's challenge between the player's club and another club, in challenge points.
/// </summary>
public class ClubChallenge
{
	public decimal clubScore { get; private set; }

	public decimal oppoClubScore { get; private set; }

	public ClubChallenge(decimal clubScore, decimal oppoClubScore)
	{
		this.clubScore = clubScore;
		this.oppoClubScore = oppoClubScore;
	}
}
