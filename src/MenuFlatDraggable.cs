/// <summary>
/// The lobby's flat draggable menu. Its buttons stay locked while the carousel path lights its
/// dots; they unlock with their tweens when the last dot lights, or at once on a return from a
/// previous stage.
/// </summary>
public class MenuFlatDraggable : MonoSingleton<MenuFlatDraggable>
{
	public UICenterOnTarget centerOnTarget;
	public UIButton[] menuButtons = new UIButton[0];
	public UITweener[] unlockTweens = new UITweener[0];

	void Awake()
	{
		SetButtons(false);
	}

	public void OnLastDotReached()
	{
		SetButtons(true);
		foreach (UITweener tween in unlockTweens)
		{
			tween.Reset();
			tween.Play(true);
		}
	}

	public void UnlockButtonsWithoutAnim()
	{
		SetButtons(true);
		foreach (UITweener tween in unlockTweens)
		{
			tween.enabled = false;
			tween.tweenFactor = 1f;
			tween.Sample(1f, true);
		}
	}

	void SetButtons(bool unlocked)
	{
		foreach (UIButton button in menuButtons)
		{
			button.isEnabled = unlocked;
		}
	}
}
