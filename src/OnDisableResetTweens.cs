using UnityEngine;

/// <summary>
/// Puts its tweens back to their start when the object turns off.
/// </summary>
public class OnDisableResetTweens : MonoBehaviour
{
	public UITweener[] tweens = new UITweener[0];

	void OnDisable()
	{
		foreach (UITweener tween in tweens)
		{
			tween.Reset();
		}
	}

	public void ResetAndPlay()
	{
		foreach (UITweener tween in tweens)
		{
			tween.Reset();
			tween.Play(true);
		}
	}
}
