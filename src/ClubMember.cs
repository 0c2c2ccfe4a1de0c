using pririto.storage;

/// <summary>A member as a club lists it: today's and yesterday's rank and points in the club and the MVP bonus totals.</summary>
public class ClubMember : PlayerMember
{
	public int rank { get; private set; }

	public int prevRank { get; private set; }

	public int contribution { get; private set; }

	public int prevContribution { get; private set; }

	public decimal mvpBonus { get; private set; }

	public decimal prevMvpBonus { get; private set; }

	public override void LoadData(JsonDictionary data)
	{
		base.LoadData(data);
		rank = data.getInt("rank", 0);
		prevRank = data.getInt("previous_rank", 0);
		contribution = data.getInt("contribution", 0);
		prevContribution = data.getInt("previous_contribution", 0);
		mvpBonus = data.getDecimal("mvp_bonus", 0);
		prevMvpBonus = data.getDecimal("previous_mvp_bonus", 0);
	}
}
