using System.Collections.Generic;

/// <summary>
/// VIP state. VipPointsRewarded: the VIP points gifted between the local player and each followed
/// member, as the server last reported them (members with none are left out).
/// </summary>
public class VipHandler : DefaultHandler<VipHandler>
{
	private Dictionary<string, int> vipPointsRewarded = new Dictionary<string, int>();

	public Dictionary<string, int> VipPointsRewarded
	{
		get { return vipPointsRewarded; }
	}

	public void SetVipPointsRewarded(string memberId, int points)
	{
		if (points > 0)
		{
			vipPointsRewarded[memberId] = points;
		}
		else
		{
			vipPointsRewarded.Remove(memberId);
		}
	}

	public int GetVipPointsRewarded(string memberId)
	{
		int points;
		return vipPointsRewarded.TryGetValue(memberId, out points) ? points : 0;
	}
}
