using UnityEngine;

/// <summary>
/// High roller mode of the lobby (bigger bets and pots), for players from requiredVipLevel up.
/// Registered with FD; "toggleHighRollerMode" tells listeners when the mode changes.
/// </summary>
public class HighRollerManager : MonoSingleton<HighRollerManager>, IFeature
{
	public int requiredVipLevel = 1;
	bool highRollerEnabled = false;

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
}
