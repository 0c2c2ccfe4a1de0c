/*
 * Listens for winning-line color change notifications, restarting the tweens when the flashing
 * line's color changes and playing the animation each time.
 */
using UnityEngine;

public class WinBoxParticleEffect : MonoBehaviour
{
	[Tooltip("Use the current showing winning line color")]
	public bool useColor;

	[SerializeField]
	private ParticleSystem[] particleSystems;

	[SerializeField]
	private OnDisableResetTweens resetTweens;

	[SerializeField]
	private Animation animationToPlay;

	private Color color = Color.white;

	public void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWinningLineColorChange");
	}

	public void OnWinningLineColorChange(Notification notification)
	{
		// The tweens reset only when the color differs from the stored one.
		if (color != MonoSingleton<LinesManager>.Instance.GetLineColor(MonoSingleton<LinesManager>.Instance.GetCurrentFlashingLine()))
		{
			color = MonoSingleton<LinesManager>.Instance.GetLineColor(MonoSingleton<LinesManager>.Instance.GetCurrentFlashingLine());
			if (resetTweens)
			{
				resetTweens.ResetAndPlay();
			}
		}
		if (animationToPlay)
		{
			animationToPlay.Play();
		}
		// The color is stored either way, but particles are recolored only when useColor is set.
		if (!useColor || particleSystems.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < particleSystems.Length; i++)
		{
			// Clearing first drops particles already emitted in the previous color.
			particleSystems[i].Clear();
			particleSystems[i].startColor = color;
			particleSystems[i].Play();
		}
	}
}
