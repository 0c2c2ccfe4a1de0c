/// <summary>
/// The player's VIP level from their VIP points and the tier table.
/// </summary>
public class VipHandler : DefaultHandler<VipHandler>
{
	/// <summary>
	/// VIP points needed to reach each level; index 0 is level 1.
	/// </summary>
	public static int[] requiredPoints = { 0, 500, 2500, 10000, 40000, 150000, 500000 };

	public int GetVIPLevel()
	{
		int points = App.Player.VipPonts;
		int level = 1;
		while (level < requiredPoints.Length && points >= requiredPoints[level])
		{
			level++;
		}
		return level;
	}
}
