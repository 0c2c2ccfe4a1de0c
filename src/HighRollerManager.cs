using UnityEngine;

/// <summary>
/// High roller mode, the lobby for big spenders; it registers with FD, which asks it whether the
/// mode is on.
/// </summary>
public class HighRollerManager : MonoBehaviour, IFeature
{
	public bool highRollerEnabled;

	public bool IsAvailable
	{
		get { return true; }
	}

	void Awake()
	{
		MonoSingletonSelfGenerating<FD>.Instance.RegisterManager(this);
	}

	[FeatureAction]
	public bool isHighRollerEnabled()
	{
		return highRollerEnabled;
	}
}
