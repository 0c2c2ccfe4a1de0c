/// <summary>
/// Today's challenge between the player's club and another club, in challenge points.
/// </summary>
public class ClubChallenge
{
	public string opponentName { get; private set; }

	public decimal clubScore { get; private set; }

	public decimal oppoClubScore { get; private set; }

	public ClubChallenge(string opponentName, decimal clubScore, decimal oppoClubScore)
	{
		this.opponentName = opponentName;
		this.clubScore = clubScore;
		this.oppoClubScore = oppoClubScore;
	}
}
