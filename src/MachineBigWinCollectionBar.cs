using UnityEngine;
/// <summary>
/// Shows up to three stars, then diamonds past level 2, for big wins collected on unlocked
/// machines.
/// </summary>
public class MachineBigWinCollectionBar : MachineDisplay
{
	public GameObject starHolderGroup;
	public GameObject diamondHolderGroup;
	public UISprite[] stars;
	public UISprite[] diamonds;
	public GameObject bgBoxButton;

	bool hasChecked = false;

	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		if (gameObject.activeSelf)
		{
			doBigWinUICheck(machineName);
		}
	}

	/// <summary>
	/// hasChecked stops setupUI from rerunning once, later resets go through UpdateDisplay.
	/// </summary>
	private new void Awake()
	{
		UIEventListener.Get(bgBoxButton).onClick += onClickBar;

		if (!hasChecked)
		{
			setupUI();
			hasChecked = true;
		}
	}

	/// <summary>
	/// Resets to the empty state: star row visible, diamond row hidden, every icon off.
	/// </summary>
	void setupUI()
	{
		starHolderGroup.SetActive(true);
		diamondHolderGroup.SetActive(false); // diamond stays hidden by default until we win a the first diamond level
		
		foreach (UISprite star in stars)
		{
			// hide the stars because this is a default UI until we know the state of collecting
			star.enabled = false;
		}

		foreach (UISprite diamond in diamonds)
		{
			// hide the diamonds because the player doesn't have these yet. Well win actual diamonds to set the UI to display this.
			diamond.enabled = false;
		}
	}

	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		LevelDefinition level = LevelManager.getLevelDefinition(this.displayRoot.MachineName);

		// Locked, early-unlocked, temporary and event machines clear the bar and hide it.
		if (machineInfo != null && machineInfo.LockedState.IsLocked())
		{
			setupUI();
			gameObject.SetActive(false);
			return;
		}

		if (MachineVIPEarlyUnlock.isVIPEarlyUnlocked(this.displayRoot.MachineName) ||
			MachineNewTemporaryUnlock.isNewTemporaryUnlocked(this.displayRoot.MachineName) ||
			level.isGameEvent)
		{
			setupUI();
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		// we do this second because we need to be sure unlocked machines have their state reset.
		doBigWinUICheck(this.displayRoot.MachineName);
	}

	void doBigWinUICheck(string theMachineName)
	{
		// Every check starts from the empty bar, so icons lit for an earlier machine or level go
		// out and machines with no collection entry show none.
		setupUI();
		hasChecked = true;

		if (BigWinCollectionsManager.machineNameToCollectedNumber.ContainsKey(theMachineName))
		{
			int level = BigWinCollectionsManager.getClosestLevelFromAmount(theMachineName, BigWinCollectionsManager.machineNameToCollectedNumber[theMachineName]);

			// Levels 0 to 2 light level+1 stars; higher levels light level-2 diamonds, e.g. level
			// 4 shows 2 diamonds.
			if (level > 2)
			{
				starHolderGroup.SetActive(false);
				diamondHolderGroup.SetActive(true);
				for (int i = 0, iLen = level - 2; i < iLen; i++)
				{
					diamonds[i].enabled = true;
				}
			}
			else
			{
				starHolderGroup.SetActive(true);
				diamondHolderGroup.SetActive(false);
				for (int i = 0; i < level + 1; i++)
				{
					stars[i].enabled = true;
				}
			}
		}
	}

	private void onClickBar(GameObject Sender)
	{
		BigWinCollectionsManager.showCollectionInfo((displayRoot != null) ? displayRoot.MachineName : machineName);
	}
}
