/*
 * Builds the vault button, the limited time perks and the login bonus objects in code and prints
 * what they show. They are driven by notifications, a granted sale and frames. Each part advances
 * time by more than a second before its labels are read.
 */
using System;
using System.Collections;
using UnityEngine;

// The lobby's store corner: the vault button growing with spins and purchases, the limited time
// perks timer, and the login bonus with tap-for-chips.
public static class StoreScene
{
	public static void Run()
	{
		GameObject vaultButton = new GameObject("VaultButton");
		// Inactive until the non-public exclamation and shake fields are set by reflection.
		vaultButton.SetActive(false);
		TheVaultButton button = vaultButton.AddComponent<TheVaultButton>();
		GameObject exclamation = NGUITools.AddChild(vaultButton);
		Program.Set(button, "vaultExclamationIcon", exclamation);
		Program.Set(button, "shakeComponent", vaultButton.AddComponent<shake>());
		vaultButton.SetActive(true);
		TheVaultController vault = MonoSingletonSelfGenerating<TheVaultController>.Instance;
		Console.WriteLine("vault: $" + vault.GetVaultPricePoint() + " for " + vault.GetVaultPrize().ToString("##,##0") + " credits, ! shown: " + exclamation.activeSelf);
		for (int i = 0; i < 3; i++)
		{
			// Three notifications, each posting an amount of 300000 with isSpin false.
			NotificationCenter.DefaultCenter.PostNotification(null, "IncreaseVaultPrize", new Hashtable { { "amount", 300000m }, { "isSpin", false } });
		}
		EngineHost.Advance(1.1f);
		Console.WriteLine("vault after three purchases: " + vault.GetVaultPrize().ToString("##,##0") + " credits, ! shown: " + exclamation.activeSelf);

		GameObject perks = new GameObject("LimitedTimePerks");
		LimitedTimePerksManager perksManager = perks.AddComponent<LimitedTimePerksManager>();
		perksManager.timerLabel = perks.AddComponent<UILabel>();
		perksManager.buttonGroup = NGUITools.AddChild(perks);
		// Grants an LTO sale with 0 and 0f, then 1.1 s passes before the timer label is read.
		TimedSalesHandler.Instance.GrantSale(SaleType.LTO, 0, 0f);
		EngineHost.Advance(1.1f);
		Console.WriteLine("limited time perks shown: " + perksManager.buttonGroup.activeSelf + ", ends in " + perksManager.timerLabel.text);

		GameObject wheel = new GameObject("BonusWheel");
		wheel.AddComponent<BonusWheelManager>().window = NGUITools.AddChild(wheel);
		// The wheel window starts inactive, so the print shows whether login opened it.
		wheel.GetComponent<BonusWheelManager>().window.SetActive(false);
		GameObject hud = EngineHost.CreatePrefab("ConnectionlessPopups/CreditsGainedFrictionless");
		CreditsGainedFrictionless gained = hud.AddComponent<CreditsGainedFrictionless>();
		gained.titleLabel = NGUITools.AddChild(hud).AddComponent<UILabel>();
		gained.amountLabel = NGUITools.AddChild(hud).AddComponent<UILabel>();
		// The taps value is set before LoginManager is created, and 1.6 s then passes before the
		// results are read.
		NativeCallbacks.taps = 40;
		new GameObject("Login").AddComponent<LoginManager>();
		EngineHost.Advance(1.6f);
		Console.WriteLine("login bonus (" + App.Configuration.appConfig.bonusCollectType + "): wheel open: " + wheel.GetComponent<BonusWheelManager>().window.activeSelf
			+ ", heads-up: " + CreditsGainedFrictionless.Instance.titleLabel.text + " " + CreditsGainedFrictionless.Instance.amountLabel.text);
	}
}
