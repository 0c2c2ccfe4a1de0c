/*
 * Sets a UISprite to the sprite named after the machine, or to that name plus "_title" in title
 * mode, then resizes it pixel-perfect. When the name is missing from the atlas and disableIfEmpty
 * is set, the sprite is disabled, but only in play mode. Payload updates reload only on the
 * default condition and prefer the display root's machine name.
 */
using UnityEngine;


public class MachineSprite : MachineDisplay
{
	[SerializeField]
	bool isTitle = false;
	private UISprite _machineSprite;
	/// <summary>
	/// Looks up the UISprite on first access and reuses it afterwards.
	/// </summary>
	private UISprite machineSprite
	{
		get {
			if (_machineSprite == null)
			{
				_machineSprite = GetComponent<UISprite>();
			}
			return _machineSprite;
		}
	}

	[SerializeField]
	bool disableIfEmpty = true;
	/// <summary>
	/// Stops the one-time depth increase from repeating on later loads by this instance.
	/// </summary>
	bool titleDepthRaised = false;
	
	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		loadTexture(machineName);
	}

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		if (condition == UpdateCondition.OnDefault)
		{
			loadTexture(displayRoot != null ? displayRoot.MachineName : machineName);
		}
	}

	void loadTexture(string unlockedGame)
	{
		NGUITools.SetActive(machineSprite.gameObject, true);
		// Re-enabled on each load, so a sprite disabled earlier for a missing name reappears once
		// a valid name is set.
		machineSprite.enabled = true;
		if (isTitle)
		{
			UIAtlas atlas = machineSprite.atlas;

			// Title art is looked up as "<machine>_title"; the first time it is found, the depth
			// goes up by one.
			if (atlas.GetSprite(unlockedGame + "_title") != null)
			{
				machineSprite.spriteName = unlockedGame + "_title";
				if (!titleDepthRaised)
				{
					machineSprite.depth = machineSprite.depth + 1;
					titleDepthRaised = true;
				}
			}
			else if (disableIfEmpty )
			{
				if (Application.isPlaying)
				{
					machineSprite.enabled = false;
				}
			}
		}
		else
		{
			// The name is assigned before the atlas check, so it stays set even when the sprite is
			// then disabled.
			machineSprite.spriteName = unlockedGame;
			UIAtlas atlas = machineSprite.atlas;
			if (atlas.GetSprite(unlockedGame) == null && disableIfEmpty)
			{
				if (Application.isPlaying)
				{
					machineSprite.enabled = false;
				}
			}
		}

		machineSprite.MakePixelPerfect();
	}


}
