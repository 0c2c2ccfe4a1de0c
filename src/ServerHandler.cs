using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the game server's copy of the player up to date: RequestDataFlush sends the player's
/// saved state.
/// </summary>
public class ServerHandler
{
	public void RequestDataFlush()
	{
		Player player = App.Player;
		Dictionary<string, object> state = new Dictionary<string, object>();
		state.Add("credits", player.credits);
		state.Add("level", player.level);
		state.Add("experience", player.experience);
		state.Add("vip_points", player.VipPonts);
		state.Add("total_purchase", player.TotalPurchase);
		state.Add("season_gift", player.Properties.SeasonGift);
		App.ApiRequester.DoPost("/api/players/" + player.id, state, OnFlushResponse, 10, false, false);
	}

	private void OnFlushResponse(string method, Dictionary<string, object> response)
	{
		if (response == null)
		{
			Debug.LogWarning("ServerHandler: data flush failed, the server keeps the older state");
		}
	}
}
