/*
 * Tints its UIWidget from the machine's level definition, choosing the button, machine-level or
 * reel color by the serialized theme, before the base display update runs.
 */
using UnityEngine;

public class ColorMachineWidget : MachineDisplayUpdateSpecific
{
	[SerializeField]
	ColorTheme colorToUse;

	UIWidget widget = null;
	UIWidget Widget
	{
		get
		{
			// Caches the component on first access; later calls reuse it.
			if (null == widget)
			{
				widget = this.GetComponent<UIWidget>();
			}
			return widget;
		}
	}
	
	public override void DoUpdateDisplay(MachineStatePayload machineInfo)
	{
		ApplyColor();

		base.DoUpdateDisplay(machineInfo);
	}

	void ApplyColor()
	{
		LevelDefinition level = LevelManager.getLevelDefinition(this.displayRoot.MachineName);
		
		switch (colorToUse)
		{
		case ColorTheme.ButtonColor:
			{
				Widget.color = level.buttons;
			}
			break;
		case ColorTheme.MachineLevelColor:
			{
				Widget.color = level.machineLevelColor;
			}
			break;
		case ColorTheme.ReelColor:
			{
				Widget.color = level.reelsBG;
			}
			break;
		// Any other theme falls back to magenta.
		default:
			Widget.color = Color.magenta;
			break;
		}
	}
}
