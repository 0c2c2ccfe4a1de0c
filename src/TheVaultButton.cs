using UnityEngine;
using P31RestKit;

/// <summary>
/// Shows the vault button's alert and plays feedback whenever the vault prize grows.
/// </summary>
public class TheVaultButton : FrameSkipper
{
	[SerializeField]
	private GameObject vaultExclamationIcon;
	[SerializeField]
	private shake shakeComponent;
	[SerializeField]
	private ParticleSystem particlesHighlight;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "IncreaseVaultPrize");
	}

	void OnEnable()
	{
		UpdateLogic();
	}

	protected override void UpdateLogic()
	{
		// Determine whether to show the exclamation ! based on if vault prize if > than what they could purchase if they pressed it now 
		NGUITools.SetActive(vaultExclamationIcon,MonoSingletonSelfGenerating<TheVaultController>.Instance.IsGreaterThanDefaultPrizeAtTimeLeft());
	}

	void IncreaseVaultPrize(Notification n)
	{
		if (shakeComponent) 
		{
			shakeComponent.Shake();
		}
		if (particlesHighlight)
		{
			particlesHighlight.Play();
		}
	}
}
