/// <summary>
/// How the club's challenge of a past club day ended.
/// </summary>
public class ChallengerResult
{
	public string day { get; private set; }

	public bool won { get; private set; }

	public decimal clubScore { get; private set; }

	public decimal oppoClubScore { get; private set; }

	public ChallengerResult(string day, bool won, decimal clubScore, decimal oppoClubScore)
	{
		this.day = day;
		this.won = won;
		this.clubScore = clubScore;
		this.oppoClubScore = oppoClubScore;
	}
}
