/*
 * Sets its widget's color from the machine's locked state: the locked color when the payload says
 * locked, otherwise the unlocked color unless that is switched off.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class DarkenOnLocked : MachineDisplay
{
	UIWidget widget = null;
	UIWidget Widget
	{
		get
		{
			if (null == widget)
			{
				widget = base.GetComponent<UIWidget>();
			}
			return widget;
		}
	}

	[SerializeField]
	Color lockedColor = new Color(0.4f, 0.4f, 0.4f);

	[SerializeField]
	Color unlockedColor = new Color(0xff / 255.0f, 0xff / 255.0f, 0xff / 255.0f);

	/// <summary>
	/// When false, unlocked machines keep whatever color the widget already has.
	/// </summary>
	[Tooltip("Sometimes we would rather have some other color-setting MachineDisplay apply color when unlocked.")]
	[SerializeField]
	bool applyUnlockedColorWhenUnlocked = true;

	public override void UpdateDisplay (MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// The payload's state, not displayRoot's stored state, decides locked.
		if (machineInfo.LockedState.IsLocked())
		{
			Widget.color = lockedColor;
		}
		else
		{
			if (displayRoot.MachineState.LockedState.IsLocked() && applyUnlockedColorWhenUnlocked)
			{
				if (Application.isPlaying)
				{
					Widget.color = unlockedColor;
				}
				else
				{
					Widget.color = unlockedColor;
				}
			}
			else if (applyUnlockedColorWhenUnlocked)
			{
				Widget.color = unlockedColor;
			}
		}
	}

}
