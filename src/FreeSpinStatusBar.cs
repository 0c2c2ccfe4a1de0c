/*
 * Sends one free spin count or win total to every label that displays it.
 */
using UnityEngine;

// handles plaque and lower right freespin animations/bar
public class FreeSpinStatusBar : MonoBehaviour
{
	public UILabel spinsRemainingLabel;
	public UILabel[] moreSpinsRemainingLabel;
	public CountUpLabel[] spinsTotalWonLabel;
	public TweenPosition spinHUDTween;
	public GameObject freeSpin2XLabel;
	public GameObject freeSpin3XLabel;
	public UILabel oddsLabel;
	public GameObject freeSpinCoinDestination;
	
	void OnEnable()
	{
	}
	
	public void SetTotalWinLabel(decimal totalWin)
	{
		for(int i = 0; i < spinsTotalWonLabel.Length; i++)
		{
			// Every entry receives the same total; an empty array updates nothing.
			spinsTotalWonLabel[i].SetText(totalWin);
		}
	}
	public void SetSpinsRemainingLabel(int spins)
	{
		// The main label is always set, so it must be assigned even when the extra-label array is
		// empty.
		spinsRemainingLabel.text = spins.ToString();
		for(int i = 0; i < moreSpinsRemainingLabel.Length; i++)
		{
			moreSpinsRemainingLabel[i].text = spins.ToString();
		}
	}
}
