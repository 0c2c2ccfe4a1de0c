/*
 * Runs a persistent vault offer that resets on a schedule. It picks a price tier from the vault
 * packages based on the player's purchase history, and derives a default prize from that tier's
 * multiplier. Spin and purchase notifications grow the prize, capped at 2.5 times the default. All
 * state is mirrored in PlayerPrefs; Awake loads it or starts a new vault. A new vault also starts
 * when the reset date has passed (unless a purchase is in progress) or when a vault package
 * purchase completes. A static flag keeps one instance alive across scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using pririto.plugins;


public class TheVaultController : MonoSingletonSelfGenerating<TheVaultController>
{
	/// <summary>
	/// Static, so the first instance survives scene loads and any later instance destroys itself in
	/// Awake.
	/// </summary>
	private static bool _initialized = false;
	/// <summary>
	/// Index 2 is the tier for players who have never purchased. Index 1 is the floor for every
	/// other tier choice, so index 0 is never picked by ChoosePriceForVault.
	/// </summary>
	const int NON_PURCHASER_PRICE_INDEX = 2;
	const int LOWEST_VAULT_PRICE_INDEX = 1;
	const float DEFAULT_PRIZE_BASE = 1.99f;

	/// <summary>
	/// Ratios of prize to default prize: from 2 up to 2.5 growth is slowed, and 2.5 is the hard
	/// cap.
	/// </summary>
	static readonly decimal _highScale = 2M;
	static readonly decimal _maxScale = 2.5M;

	private const string THE_VAULT_PRICE_POINT = "vault_price_point";
	private const string THE_VAULT_HIGHEST_PURCHASED_PRICE_POINT = "vault_highest_purchased";
	private const string THE_VAULT_PRIZE = "vault_prize";
	private const string THE_VAULT_DEFAULT_PRIZE_AMOUNT = "vault_prize_amount";
	private const string THE_VAULT_RESET_DATE = "vault_prize_reset_date";
	private const string THE_VAULT_RESET_COUNT = "vault_prize_reset_count";
	
	private float currVaultPricePoint;
	private decimal defaultPrizeAmount;
	private decimal currVaultPrize;

	/// <summary>
	/// The package dictionary for the current price point. The keys read from it are "price", "id",
	/// "mult_prize", "contri_spin_low", "contri_spin_high" and "contri_purchase".
	/// </summary>
	private Dictionary<string,object> currVaultEconomy = new Dictionary<string, object>();

	public static List<Dictionary<string, object>> VaultEconomyPackages = new List<Dictionary<string, object>>();

	private DateTime vaultResetDate = DateTime.MinValue;
	public bool PurchaseInProgress = false;
	
	void Awake()
	{
		if(!_initialized)
		{
			_initialized = true;
			DontDestroyOnLoad(gameObject);
			transform.parent = null;

			#region INITIALIZE THE_VAULT REFERENCES
			// Takes the first store package id up to "_credits". The id must contain "_credits",
			// because IndexOf returning -1 makes Substring throw.
			string vaultConvertedPackageID = 
				App.Configuration.storeConfig.purchasePackages[0]
				.Substring(0,App.Configuration.storeConfig.purchasePackages[0].IndexOf("_credits"));

			// Grab the Package Economy definitions for the sake of understanding the vault economy
			VaultEconomyPackages = PackagesManager.GetTheVaultPackages(vaultConvertedPackageID);
			#endregion

			ParseCurrentVault();
			
			NotificationCenter.DefaultCenter.AddObserver(this, "IncreaseVaultPrize");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The reset counter is raised before ChoosePriceForVault runs, so an expired vault comes back
	/// one tier lower.
	/// </summary>
	private void InitializeNewVault(bool timeExpired=false)
	{
		if(timeExpired)
		{
			int resetCount = PlayerPrefs.GetInt(THE_VAULT_RESET_COUNT,0);
			
			PlayerPrefs.SetInt(THE_VAULT_RESET_COUNT,resetCount+1);
		}

		currVaultPricePoint = ChoosePriceForVault();
		// The tier is found by matching price. An unmatched price falls back to index 0.
		currVaultEconomy = VaultEconomyPackages[GetVaultEconomyIndexFromPricePoint(currVaultPricePoint)];

		defaultPrizeAmount = GetDefaultPrizeAmount(float.Parse(currVaultEconomy["mult_prize"].ToString()));
		// The prize restarts at the default, and the reset date is set seven days from
		// DateTimeCheat.Now.
		currVaultPrize = defaultPrizeAmount;

		vaultResetDate = DateTimeCheat.Now.AddDays(7);

		SaveVaultValues();
		// Notifications are scheduled after saving, so they use the new reset date.
		StartCoroutine(ScheduleNewVaultNotifications());
	}

	private void ParseCurrentVault()
	{
		// The presence of the price-point key decides whether to restore a saved vault or create a
		// new one.
		if(PlayerPrefs.HasKey(THE_VAULT_PRICE_POINT))
		{
			LoadVaultValues();
			CheckVaultToBeReset();
		}
		else
		{
			InitializeNewVault();
		}
	}

	private bool CheckVaultResetNow()
	{
		if(PurchaseInProgress)
		{
			return false;
		}

		// True once the reset date is now or in the past.
		if((vaultResetDate - DateTimeCheat.Now) <= TimeSpan.Zero)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Non-purchasers get tier 2, or tier 1 after any expiry. Purchasers get the highest tier from
	/// 1 up whose price is at most their last purchase. If that last purchase equals the highest
	/// vault price they bought, the tier goes up one, clamped to the last package. Each expiry then
	/// lowers it by one, not below 1. Example with prices [x, 1.99, 4.99, 9.99, 19.99]: a last
	/// purchase of 9.99 that matches the highest gives tier 3, then 4 (19.99); with one expiry it
	/// drops back to 3.
	/// </summary>
	private float ChoosePriceForVault()
	{
		int resetCount = PlayerPrefs.GetInt(THE_VAULT_RESET_COUNT,0);
		if(App.Player.TotalPurchase <= 0f)
		{
			if(resetCount > 0)
			{
				return float.Parse(VaultEconomyPackages[LOWEST_VAULT_PRICE_INDEX]["price"].ToString());
			}

			return float.Parse(VaultEconomyPackages[NON_PURCHASER_PRICE_INDEX]["price"].ToString());
		}

		float highestPurchasedPrice = PlayerPrefs.GetFloat(THE_VAULT_HIGHEST_PURCHASED_PRICE_POINT, 0.0f);
		float priceForThisVault = 0;
		// If no tier is priced at or below the last purchase, the index stays 0 and the price
		// stays 0 unless a later step moves it.
		int atIndex = 0;
		
		for(int i=LOWEST_VAULT_PRICE_INDEX;i<VaultEconomyPackages.Count;i++)
		{
			float packagePrice = float.Parse(VaultEconomyPackages[i]["price"].ToString());

			if(packagePrice <= App.Player.LastPurchasePrice)
			{	
				atIndex = i;
				priceForThisVault = packagePrice;
			}
		}
		
		if(App.Player.LastPurchasePrice == highestPurchasedPrice)
		{
			atIndex = Math.Min(atIndex+1,VaultEconomyPackages.Count-1);
			priceForThisVault = float.Parse(VaultEconomyPackages[atIndex]["price"].ToString());
		}
		if(resetCount > 0)
		{
			atIndex -= resetCount;

			if(atIndex < LOWEST_VAULT_PRICE_INDEX)
			{
				atIndex = LOWEST_VAULT_PRICE_INDEX;
			}
			priceForThisVault = float.Parse(VaultEconomyPackages[atIndex]["price"].ToString());
		}

		return priceForThisVault;
	}

	/// <summary>
	/// Clears pending vault notifications, waits five seconds, then posts one notification at the
	/// reset date and a warning 24 hours before it.
	/// </summary>
	private IEnumerator ScheduleNewVaultNotifications()
	{
		LocalNotificationsPlugin.KillNotification(NotificationType.THE_VAULT);

		yield return new WaitForSeconds(5);

		string initNotifyMessage = Localization.Localize("NM_THE_VAULT_RESET",fallback:"A new Vault has been created for you");
		Dictionary<string,object> initExtras = new Dictionary<string, object>();
		initExtras.Add("notification_type","36");
		
		LocalNotificationsPlugin.PostNotification(NotificationType.THE_VAULT,vaultResetDate,NotificationInterval.NO_INTERVAL,null,initNotifyMessage,initExtras);

		string warnNotifyMessage = Localization.Localize("NM_THE_VAULT_WARN",fallback:"24 hours until Vault reset. Don't wait too long!");
		Dictionary<string,object> warnExtras = new Dictionary<string, object>();
		warnExtras.Add("notification_type","37"); 
		
		LocalNotificationsPlugin.PostNotification(NotificationType.THE_VAULT,vaultResetDate.AddHours(-24),NotificationInterval.NO_INTERVAL,null,warnNotifyMessage,warnExtras);
	}

	void ScheduleReminderNotification()
	{
		// Posts only when the prize is at the cap, two seconds from now on the local clock.
		if(PrizeMaxedOut())
		{
			string reminderNotifyMessage = Localization.Localize("NM_THE_VAULT_MAX",fallback:"Your Vault is MAXED. Open soon to avoid reset.");
			Dictionary<string,object> reminderExtras = new Dictionary<string, object>();
			reminderExtras.Add("notification_type","38"); 
			
			LocalNotificationsPlugin.PostNotification(NotificationType.THE_VAULT,DateTime.Now.AddSeconds(2),NotificationInterval.NO_INTERVAL,null,reminderNotifyMessage,reminderExtras);
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Fires on pause only, not on resume, and is skipped while a purchase is running.
		if(pauseStatus && !PurchaseInProgress)
		{
			ScheduleReminderNotification();	
		}
	}

	void OnApplicationQuit()
	{
		ScheduleReminderNotification();	
	}

	/// <summary>
	/// Compares parsed package prices with exact float equality, and returns 0 when nothing
	/// matches.
	/// </summary>
	private int GetVaultEconomyIndexFromPricePoint(float price)
	{
		for(int i=0;i<VaultEconomyPackages.Count;i++)
		{
			float floatingPrice = float.Parse(VaultEconomyPackages[i]["price"].ToString());
			
			if(floatingPrice == price)
			{
				return i;
			}
		}
		
		return 0;
	}

	private decimal GetDefaultPrizeAmount(float multiplier)
	{
		float vipMultiplier = DefaultHandler<VipHandler>.Instance.GetPurchasePercentWithoutFirst();
		// Base pack size × multiplier × (1 + VIP percent). For example, multiplier 2 with a VIP
		// percent of 0.25 gives 2.5 times base199CreditPackSize.
		return (Game.base199CreditPackSize * (decimal)multiplier) * (decimal)(1f + vipMultiplier);
	}

	/// <summary>
	/// With justPrize set, only the prize and default prize are written. The price point and reset
	/// date are written on a full save only.
	/// </summary>
	private void SaveVaultValues(bool justPrize=false)
	{
		PlayerPrefs.SetString(THE_VAULT_PRIZE,currVaultPrize.ToString());
		PlayerPrefs.SetString(THE_VAULT_DEFAULT_PRIZE_AMOUNT,defaultPrizeAmount.ToString());

		if(!justPrize)
		{
			PlayerPrefs.SetFloat(THE_VAULT_PRICE_POINT,currVaultPricePoint);
			PlayerPrefs.SetString(THE_VAULT_RESET_DATE,vaultResetDate.ToString());
		}

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Assumes the price-point and prize keys exist, as ParseCurrentVault checks for the first. The
	/// saved default prize wins, and the recomputed one is used only when its key is missing. A
	/// missing reset date becomes seven days from now.
	/// </summary>
	private void LoadVaultValues()
	{
		currVaultPricePoint = PlayerPrefs.GetFloat(THE_VAULT_PRICE_POINT);
		currVaultEconomy = VaultEconomyPackages[GetVaultEconomyIndexFromPricePoint(currVaultPricePoint)];

		currVaultPrize = decimal.Parse(PlayerPrefs.GetString(THE_VAULT_PRIZE));

		decimal defaultPrize = GetDefaultPrizeAmount(float.Parse(currVaultEconomy["mult_prize"].ToString()));
		defaultPrizeAmount = decimal.Parse(PlayerPrefs.GetString(THE_VAULT_DEFAULT_PRIZE_AMOUNT,defaultPrize.ToString()));

		vaultResetDate = PlayerPrefs.HasKey(THE_VAULT_RESET_DATE) ? DateTime.Parse(PlayerPrefs.GetString(THE_VAULT_RESET_DATE)) : DateTimeCheat.Now.AddDays(7);

		PlayerPrefs.Save();
	}

	void IncreaseVaultPrize(Notification n)
	{
		// Returns early when the prize is already at 2.5 times the default.
		decimal vaultDefaultRatio = currVaultPrize/defaultPrizeAmount;

		if(vaultDefaultRatio >= _maxScale)
		{
			return;
		}

		if (n == null || !n.data.Contains("amount") || !n.data.Contains("isSpin")) {return;}

		decimal amountAdded = 0;
		// "amount" must be boxed as a decimal and "isSpin" as a bool; unboxing any other type
		// throws InvalidCastException.
		if((bool)n.data["isSpin"])
		{
			float contribute = UnityEngine.Random.Range(float.Parse(currVaultEconomy["contri_spin_low"].ToString()),float.Parse(currVaultEconomy["contri_spin_high"].ToString()));
			amountAdded = (decimal)n.data["amount"] * (decimal)contribute;
		}
		else
		{
			float contribute = float.Parse(currVaultEconomy["contri_purchase"].ToString());
			amountAdded = (decimal)n.data["amount"] * (decimal)contribute;
		}

		// Example: default 1000, prize 1900, spin amount 1000 at factor 0.2. The projected ratio
		// is 2100/1000 = 2.1, so the slowed branch adds only 1000 × 0.001–0.005, which is 1 to 5.
		// A projected ratio of exactly 2.5 takes the else branch and is then capped below.
		decimal projectedVaultDefaultRatio = (currVaultPrize + amountAdded)/defaultPrizeAmount;
		if (projectedVaultDefaultRatio >= _highScale && projectedVaultDefaultRatio < _maxScale)
		{
			// Once at 2:1 ratio (2x the default bank), slow down vault increases
			if((bool)n.data["isSpin"])
			{
				float contribute = UnityEngine.Random.Range(0.001f,0.005f);
				currVaultPrize += (decimal)n.data["amount"] * (decimal)contribute;
			}
			else
			{
				float contribute = 0.05f;
				currVaultPrize += (decimal)n.data["amount"] * (decimal)contribute;
			}
		}
		else if(projectedVaultDefaultRatio > _maxScale)
		{
			currVaultPrize = defaultPrizeAmount * _maxScale; // to be safe lets clamp it at max
		}
		else
		{
			currVaultPrize += amountAdded;
		}
		decimal maxCap = defaultPrizeAmount * _maxScale; // to be safe lets clamp it at max

		// Final clamp, so no branch can leave the prize above 2.5 times the default.
		currVaultPrize = Math.Min(currVaultPrize, maxCap);

		// Saves the prize only; the price point and reset date are unchanged.
		SaveVaultValues(true);
	}

	void OnPurchaseCompleted(Notification n)
	{
		PurchaseModel purchaseModel = null;
		if (n != null && n.data.Contains("purchase"))
		{
			purchaseModel = (PurchaseModel)n.data["purchase"];
		}

		if (purchaseModel == null)
		{
			return;
		}

		// Any vault package id contained in the purchase id counts. The first match collects once
		// and stops the loop.
		foreach(Dictionary<string,object> package in VaultEconomyPackages)
		{
			if(purchaseModel.Id.Contains(package["id"].ToString()))
			{
				VaultPurchasedCollected();
				break;
			}
		}

	}

	/// <summary>
	/// Clears the reset count and records the highest vault price bought. Both are written before
	/// InitializeNewVault, so its tier choice sees them. Only then is "UpdateVaultWindow" posted.
	/// </summary>
	public void VaultPurchasedCollected()
	{
		float highestPurchasedPrice = PlayerPrefs.GetFloat(THE_VAULT_HIGHEST_PURCHASED_PRICE_POINT, 0.0f);

		PlayerPrefs.SetInt(THE_VAULT_RESET_COUNT,0);
		PlayerPrefs.SetFloat(THE_VAULT_HIGHEST_PURCHASED_PRICE_POINT, Math.Max(currVaultPricePoint,highestPurchasedPrice));
		PlayerPrefs.Save();

		InitializeNewVault();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdateVaultWindow");
	}

	public void CheckVaultToBeReset()
	{
		if(CheckVaultResetNow()) 
		{
			InitializeNewVault(true);
		} 
	}

	public float GetVaultPricePoint()
	{
		return currVaultPricePoint;
	}

	public decimal GetVaultPrize()
	{
		return currVaultPrize;
	}

	public bool PrizeMaxedOut()
	{
		// True when the prize is at least 2.5 times the default.
		decimal vaultDefaultRatio = currVaultPrize/defaultPrizeAmount;
		return (vaultDefaultRatio >= _maxScale);
	}

	public string GetVaultPurchaseId()
	{
		return currVaultEconomy["id"].ToString();
	}

	public float GetVaultPurchasePrice()
	{
		return float.Parse(currVaultEconomy["price"].ToString());
	}

	public bool IsGreaterThanDefaultPrizeAtTimeLeft(float percent=1.5f)
	{
		// Strictly greater than default × percent; with the default percent, above 1.5 times the
		// default prize.
		return (currVaultPrize > (defaultPrizeAmount) * (decimal)(percent));
	}
}
