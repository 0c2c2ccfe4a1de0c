using UnityEngine;

/// <summary>
/// High roller mode of the lobby (bigger bets and pots), for players from requiredVipLevel up.
/// Registered with FD; "toggleHighRollerMode" tells listeners when the mode changes.
/// </summary>
public class HighRollerManager : MonoSingleton<HighRollerManager>, IFeature
{
	public int requiredVipLevel = 1;
	public GameObject highRollerButtonPrefab;
	bool highRollerEnabled = false;
	GameObject highRollerButton;

	void Awake()
	{
		MonoSingletonSelfGenerating<FD>.Instance.RegisterManager(this);
	}

	public bool IsAvailable
	{
		get { return DefaultHandler<VipHandler>.Instance.GetVIPLevel() >= requiredVipLevel; }
	}

	[FeatureAction]
	public bool isHighRollerEnabled()
	{
		return highRollerEnabled;
	}

	public void SetHighRollerMode(bool enabled)
	{
		if (enabled == highRollerEnabled || (enabled && !IsAvailable))
		{
			return;
		}
		highRollerEnabled = enabled;
		Debug.Log("High roller mode " + (enabled ? "on" : "off"));
		MonoSingletonSelfGenerating<FD>.Instance.Dispatch<HighRollerManager, bool>("toggleHighRollerMode", enabled);
	}

	/// <summary>
	/// Adds the high roller button (a tap toggles the mode) to the lobby's machine grid, once.
	/// </summary>
	[FeatureAction]
	public void TryHighRollerButtonAddition(GameObject grid)
	{
		if (highRollerButton != null || highRollerButtonPrefab == null)
		{
			return;
		}
		highRollerButton = NGUITools.AddChild(grid, highRollerButtonPrefab);
		highRollerButton.name = highRollerButtonPrefab.name;
		UIEventListener.Get(highRollerButton).onClick = go => SetHighRollerMode(!highRollerEnabled);
		Debug.Log("High roller button added to " + grid.name);
	}
}
