using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The local player: credits, level, experience, VIP points, ids and profile properties, kept in
/// PlayerPrefs (SaveState writes them; App loads them on first use). A new player starts at level 1
/// with the configured starting credits.
/// </summary>
public class Player
{
	private const string PREFIX = "player_";
	private const int TRACED_GAINS = 20;

	private PlayerProperties properties = new PlayerProperties();
	private List<string> tracedCreditGains = new List<string>();

	public int level { get; set; }
	public int VipPonts { get; set; }
	public float TotalPurchase { get; set; }
	public float LastPurchasePrice { get; set; }
	public DateTime lastLoad { get; set; }
	public string id { get; private set; }
	public string uuid { get; private set; }
	public decimal credits { get; private set; }
	public decimal experience { get; private set; }

	/// <summary>
	/// The player's A/B test bucket (0-9), drawn once for a new player.
	/// </summary>
	public int playerBucket { get; private set; }

	/// <summary>
	/// Why the game takes the player for a cheat (empty when it does not): a game clock moved away
	/// from the device's.
	/// </summary>
	public string HackerType
	{
		get
		{
			double days = (DateTimeCheat.UtcNow - DateTime.UtcNow).TotalDays;
			return Math.Abs(days) >= 1 ? "clock moved " + Math.Round(days) + " days" : string.Empty;
		}
	}

	public bool IsHacker
	{
		get { return HackerType.Length > 0; }
	}

	public PlayerProperties Properties
	{
		get { return properties; }
	}

	/// <summary>
	/// The last credit gains, newest last, for the debug panel's credit trace.
	/// </summary>
	public List<string> DebugTracedCreditGains
	{
		get { return tracedCreditGains; }
	}

	public void AddCredits(decimal amount)
	{
		credits += amount;
		if (credits > properties.best_balance)
		{
			properties.best_balance = credits;
		}
		tracedCreditGains.Add(DateTime.Now.ToString("HH:mm:ss") + " " + (amount >= 0 ? "+" : "") + amount + " = " + credits);
		if (tracedCreditGains.Count > TRACED_GAINS)
		{
			tracedCreditGains.RemoveAt(0);
		}
	}

	public void SaveState()
	{
		PlayerPrefs.SetString(PREFIX + "id", id);
		PlayerPrefs.SetString(PREFIX + "uuid", uuid);
		PlayerPrefs.SetString(PREFIX + "credits", credits.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetString(PREFIX + "experience", experience.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt(PREFIX + "level", level);
		PlayerPrefs.SetInt(PREFIX + "vip_points", VipPonts);
		PlayerPrefs.SetFloat(PREFIX + "total_purchase", TotalPurchase);
		PlayerPrefs.SetFloat(PREFIX + "last_purchase_price", LastPurchasePrice);
		PlayerPrefs.SetInt(PREFIX + "bucket", playerBucket);
		properties.Save();
		PlayerPrefs.Save();
	}

	internal void LoadState()
	{
		bool isNew = !PlayerPrefs.HasKey(PREFIX + "id");
		LoginManager.firstSession = isNew;
		id = isNew ? Guid.NewGuid().ToString("N") : PlayerPrefs.GetString(PREFIX + "id");
		uuid = PlayerPrefs.GetString(PREFIX + "uuid", string.Empty);
		if (uuid.Length == 0)
		{
			uuid = Guid.NewGuid().ToString();
		}
		credits = isNew ? App.Configuration.gameConfig.startingCredits : GetDecimal(PREFIX + "credits", 0);
		experience = GetDecimal(PREFIX + "experience", 0);
		level = PlayerPrefs.GetInt(PREFIX + "level", 1);
		VipPonts = PlayerPrefs.GetInt(PREFIX + "vip_points", 0);
		TotalPurchase = PlayerPrefs.GetFloat(PREFIX + "total_purchase", 0f);
		LastPurchasePrice = PlayerPrefs.GetFloat(PREFIX + "last_purchase_price", 0f);
		playerBucket = PlayerPrefs.GetInt(PREFIX + "bucket", UnityEngine.Random.Range(0, 10));
		properties.Load();
		if (credits > properties.best_balance)
		{
			properties.best_balance = credits;
		}
		// The load time is also stored under the key the debug panel's "returning user" cheat sets.
		lastLoad = DateTime.UtcNow;
		PlayerPrefs.SetString("player_last_login", lastLoad.ToString());
		if (isNew)
		{
			SaveState();
		}
	}

	internal static decimal GetDecimal(string key, decimal defaultValue)
	{
		decimal value;
		return decimal.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}
}
