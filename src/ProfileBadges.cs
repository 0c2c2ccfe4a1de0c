/*
 * Fills the badge panel for the profile UIPlayerProfileHandler currently shows: VIP level and
 * progress bar, plus a chip sprite with milestone and amount labels for best balance, biggest win
 * and current balance. It redraws on enable and on the profile-update notification once a profile
 * is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProfileBadges : MonoBehaviour {
	public UISlider VIPProgressBar;

	[Header("Chips")]
	public UISprite BestBalanceChipSprite;
	public UISprite BiggestWinChipSprite;
	public UISprite CurrentChipSprite;

	List<decimal> chipThresholds;
    List<decimal> chipThresholdMults = new List<decimal> { 0, 1.0M/10.0M, 5.0M/10.0M, 125.0M/100.0M, 25.0M/10.0M, 5.0M, 25.0M, 50.0M, 250.0M, 500.0M, 2500.0M, 5000.0M, 25000.0M, 50000.0M, 250000.0M, 500000.0M, 2500000.0M, 5000000.0M, 25000000.0M, 50000000.0M };

	[Header("Labels")]
	public UILabel[] amountLabels = new UILabel[2*3+1];

	void Awake() {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnPlayerProfileUpdate");

		chipThresholds = new List<decimal> ();
	}

    void OnEnable()
    {
        if (UIPlayerProfileHandler.Instance.currentProfile == null) return;
        UpdatePlayerProfile();
    }

	public void OnPlayerProfileUpdate(Notification notif)
	{
        if (UIPlayerProfileHandler.Instance.currentProfile == null) return;
        UpdatePlayerProfile();
	}

    private void UpdatePlayerProfile()
    {
        //Include all chip thresholds	
        if (chipThresholds.Count < chipThresholdMults.Count)
        {
            // Filled once, on first use, with each multiplier times Game.base199CreditPackSize,
            // rounded; with a size of 1000 the list starts 0, 100, 500, 1250.
            foreach (var mult in chipThresholdMults)
            {
                chipThresholds.Add(Math.Round(Game.base199CreditPackSize*mult));
            }
        }

        var profile = UIPlayerProfileHandler.Instance.currentProfile;

        //VIP Status
        amountLabels[0].text = profile.vip.ToString();
        float requiredPoints = DefaultHandler<VipHandler>.Instance.GetRequiredPointsByIndex(profile.vip, 2);
        // The bar never drops below 0.01: 50 of 200 points gives 0.25, and 0 points gives 0.01.
        VIPProgressBar.sliderValue = Mathf.Max(profile.vipPoints/requiredPoints, 0.01f);

        //Chips
        UpdateChipSprite(profile.bestBalance, BestBalanceChipSprite, 1, 2);
        UpdateChipSprite(profile.biggestWin, BiggestWinChipSprite, 3, 4);
        UpdateChipSprite(profile.currentBalance, CurrentChipSprite, 5, 6);
    }

	void UpdateChipSprite(decimal amount, UISprite badgeSprite, int milestoneLabel = 1, int amountLabel = 2) {
		// Finds the first index from 1 whose threshold is at least the amount, or the list length
		// if none is: with thresholds 0, 100, 500, an amount of 300 gives 2, so chip_threshold_2
		// shows with milestone 100, and 0 gives 1 with milestone 0.
		int i = 0;
		do {
			++i;
		} while (i < chipThresholds.Count && amount > chipThresholds[i]);

		badgeSprite.spriteName = "chip_threshold_" + i;
		amountLabels [milestoneLabel].text = MetricSystem.Abbreviate (chipThresholds [i - 1], 3, true, false, 1000);
        amountLabels[amountLabel].text = "$" + MetricSystem.Abbreviate(amount, 3, true, true, 1000);
	}
}
