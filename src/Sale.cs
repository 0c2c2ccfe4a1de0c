using System.Globalization;
using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// Numeric values are stored and parsed as ints, so existing entries must keep their numbers;
/// IsTimedSale and IsSeasonalSale compare by value order.
/// </summary>
public enum SaleType
{
	normal_sale = 0,
	non_purchasers_reminder = 1,
	day_one_weekend_vip_sale = 2,
	non_spenders_first_day = 3,
	non_spender_high_roller_perk4_sale_1 = 4,  // High roller perk
	non_spender_high_roller_perk4_sale_2 = 5,  // High roller perk
	non_spender_high_roller_perk4_sale_3 = 6,  // High roller perk
	day_one_food_weekend_vip_sale = 7,		// Sale Day One
	guru_sale_unlocked_with_vip_sale = 8,	// Sale Day Two
	LTO = 9,								//1 Hour LTO Egypt Sale;
	LTO_2 = 10,								//Additional LTO's for Egypt Sale Event
	LTO_3 = 11,								//Additional LTO's for Egypt Sale Event
	LTO_4 = 12,								//Additional LTO's for Egypt Sale Event
	LTO_5 = 13,								//Additional LTO's for Egypt Sale Event
	LTO_6 = 14,								//Additional LTO's for Egypt Sale Event
	LTO_7 = 15,								//Additional LTO's for Egypt Sale Event
	LTO_8 = 16,								//Additional LTO's for Egypt Sale Event
	LTO_9 = 17,								//Additional LTO's for Egypt Sale Event
	LTO_10 = 18,							//Additional LTO's for Egypt Sale Event
	LTO_11 = 19,							//Additional LTO's for Egypt Sale Event
	LTO_12 = 20,							//Additional LTO's for Egypt Sale Event
	egypt_sale = 21,						// Egypt Sale
    game_of_the_week = 22,
	TimedSale1_Jackpot = 23,
	TimedSale2_Tournament = 24,
	TimedSale3_DoubleUp = 25,
	TimedSale4_Respin = 26,
	TimedSale5_UnlockMachines = 27,
	TimedSale6_VipFastTrack = 28,
	TimedSale7_2xChanceToWinJackpot = 29,
	TimedSale8_2xXP = 30,
	TimedSale9_2xQueensFavorWinning = 31,
	TimedSale10_2xTournamentWinning = 32
}

#region Objects
/// <summary>
/// Sale offer read from and written to JSON; every field is stored as a string when encoded.
/// </summary>
public class Sale {
	public const float MIN_PRICE_POINT = 1.99f;
	
	public Sale() {
		saleWindowType = SaleWindowType.None;
	}
	
	///// <summary>
	///// Amount won on the sale
	///// </summary>
	public decimal amount {
		get; set;
	}
	
	///// <summary>
	///// Time the sale will expire
	///// </summary>
	public System.DateTime expirationTime {
		get; set;
	}
	
	///// <summary>
	///// Type of the sale
	///// </summary>
	public SaleType saleType {
		get; set;
	}
	
	///// <summary>
	///// Price point of the product you can buy in the sale
	///// </summary>
	public float pricePoint {
		get; set;
	}
	
	///// <summary>
	///// Package index of the product you can buy in the sale
	///// </summary>
	public int packageIndex {
		get; set;
	}
	
	///// <summary>
	///// Type of the window which will be opened
	///// </summary>
	public SaleWindowType saleWindowType {
		get; set;
	}
	
	
	bool _seen = false;
	public bool seen {
		get {
			return _seen;
		} set {
			_seen = value;	
		}
	}

	/// <summary>
	/// Missing keys leave the current values in place, so a partial dictionary only updates the
	/// keys it holds.
	/// </summary>
	public virtual void Decode(Dictionary<string, object> decoded) 
	{
		/*
		{
			"amount":10000000,
			"expirationTime":1339562188067,
			"saleType":0,
			"minimumPriceToPurchase":1.99,
			"packageIndex":2
		}
		*/

		//Do not decode if decoded is null
		if (null == decoded) 
			return;
			
		// Amount won on the sale
		if (decoded.ContainsKey ("amount"))
			amount = decimal.Parse (decoded ["amount"].ToString ());
		
		// Time the sale will expire
		if (decoded.ContainsKey ("expirationTime"))
			expirationTime = System.DateTime.Parse (decoded ["expirationTime"].ToString ());
		
		//Type of the sale
		if (decoded.ContainsKey("saleType"))
			saleType = (SaleType) (int.Parse( decoded["saleType"].ToString()));
		
		// Price point of the product you can buy in the sale
		if (decoded.ContainsKey ("minimumPriceToPurchase"))
			pricePoint = float.Parse (decoded["minimumPriceToPurchase"].ToString (), NumberStyles.Any);
			
		// Package index of the product you can buy in the sale
		if (decoded.ContainsKey ("packageIndex"))
			packageIndex = int.Parse (decoded ["packageIndex"].ToString (), NumberStyles.Any);
		
		//Type of the window which will be opened
		if (decoded.ContainsKey("saleWindowType"))
			saleWindowType = (SaleWindowType)(int.Parse (decoded["saleWindowType"].ToString (), NumberStyles.Any));
		
		// Keep the min price clamped to $1.99 as a safety net until env. is fixed.
		this.pricePoint = System.Math.Max(this.pricePoint, MIN_PRICE_POINT);
	}
	
	public virtual string Encode() {
		Dictionary<string, string> encoded = EncodeBaseAttributes();
		return Json.Serialize (encoded);
	}

	protected Dictionary<string, string> EncodeBaseAttributes() {
		Dictionary<string, string> encoded = new Dictionary<string, string>();
		encoded.Add ("amount", this.amount.ToString ());
		// DateTime.ToString uses the current culture, and Decode reads it back with DateTime.Parse
		// in the same culture.
		encoded.Add ("expirationTime", this.expirationTime.ToString ());
		encoded.Add ("saleType", ((int)this.saleType).ToString ());
		encoded.Add ("minimumPriceToPurchase", this.pricePoint.ToString ());
		encoded.Add ("packageIndex", this.packageIndex.ToString ());
		encoded.Add ("saleWindowType", ((int)this.saleWindowType).ToString ());
		
		return encoded;
	}
	
	/// <summary>
	/// normal_sale is never valid; other types also need their audience condition and an expiry
	/// later than DateTimeCheat.UtcNow.
	/// </summary>
	public bool Valid {
		get {
			if(saleType == SaleType.normal_sale)
				return false;

			if(saleType == SaleType.non_purchasers_reminder && SalesHandler.NonBuyer == false)
                return false;
			
			if((saleType == SaleType.game_of_the_week) && (MonoSingletonSelfGenerating<GameOfTheWeek>.Instance.isAvailable == false))
				return false;

			return DateTimeCheat.UtcNow < expirationTime;
		}
	}
	
	public System.TimeSpan RemainingTime
	{
		// Turns negative once the sale has expired.
		get { return expirationTime - DateTimeCheat.UtcNow; }
	}
	
	public override string ToString()
	{
		return string.Concat("saleType: ", this.saleType.ToString(),
			", expirationTime: ", expirationTime.ToLocalTime().ToString(),
			", amount: ", this.amount, 
			" pricePoint ", this.pricePoint, 
			" packageIndex ", this.packageIndex);
	}
	
	public bool IsTimedSale{
		get 
		{
			// True for egypt_sale and every type above it, game_of_the_week included.
			if(this.saleType < SaleType.egypt_sale) return false;
			return true;
		}
	}

	public bool IsSeasonalSale {
		get
		{
			// Covers LTO through LTO_12, values 9 to 20; egypt_sale is excluded.
			if(this.saleType >= SaleType.LTO && this.saleType < SaleType.egypt_sale) return true;
			return false;
		}
	}
}
#endregion
