/// <summary>One row of a club leaderboard.</summary>
public class ClubStat
{
	public string publicId { get; private set; }

	public int rank { get; private set; }

	public string name { get; private set; }

	/// <summary>
	/// score is an int here, while ClubInfo keeps score as a decimal, so filling a ClubStat from a
	/// ClubInfo needs an explicit cast.
	/// </summary>
	public int score { get; private set; }

	public bool isUserClub { get; private set; }

	public decimal bonus { get; private set; }

	public ClubStat(string publicId, int rank, string name, int score, bool isUserClub, decimal bonus)
	{
		this.publicId = publicId;
		this.rank = rank;
		this.name = name;
		this.score = score;
		this.isUserClub = isUserClub;
		this.bonus = bonus;
	}
}
