using UnityEngine;

/// <summary>
/// Debug window listing who the player is: ids, level, credits, experience, VIP points and the
/// simulated date.
/// </summary>
public class DebugInfoPanel : MonoBehaviour
{
	public UILabel label;

	public void Clear()
	{
		label.text = string.Empty;
	}

	public void DebugInfoPanelInitialRefresh()
	{
		Player player = App.Player;
		label.text = "player id: " + player.id
			+ "\ndevice id: " + player.uuid
			+ "\nlevel: " + player.level
			+ "\ncredits: " + player.credits
			+ "\nexperience: " + player.experience
			+ "\nVIP points: " + player.VipPonts
			+ "\ndate: " + DateTimeCheat.GetSimulatedDate();
	}
}
