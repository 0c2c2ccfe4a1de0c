/*
 * Sums numeric event values by event name into a persisted dictionary and uploads them, along with
 * weighted averages, to "/api/events" at most once every few minutes. trackEvent first works out
 * derived statistics: return ratios, bonus amounts, and plays between a bonus or purchase and
 * running out of credits. It then passes the raw value to add, which sums it, saves, counts it and
 * asks sync to upload. sync hands the current totals and weighted data to the request and starts
 * fresh ones. When the request's callback arrives, cleanup resets the counter and timer and saves
 * whatever was added since. Weighted data is held only in memory, never saved.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Globalization;

public class CurrencyTracker : Tracker
{
	string fileName = "CurrencyTracker";
	int count;
	/// <summary>
	/// Running totals keyed by event name; loaded values may not be decimals, so add re-parses them
	/// through ToString.
	/// </summary>
	IDictionary<string, object> tracking;		
	DataStoring dataStoring;
	/// <summary>
	/// Time of the last completed upload, kept in PlayerPrefs so the interval survives restarts.
	/// </summary>
	DateTime lastUpdate;
	int minutesToUpdate = 3;
	/// <summary>
	/// True while a POST is outstanding, so overlapping calls to sync do nothing.
	/// </summary>
	bool synching;
    /// <summary>
    /// Name maps to a dictionary holding "weight", and optionally "amount" (int) and "f_amount"
    /// (decimal); null until the first trackWeighted and after each upload.
    /// </summary>
    Dictionary<string, Dictionary<string, object>> weightedEvents = null;

	private string lastEconomyVersion = string.Empty;
	/// <summary>
	/// "0.0" acts as the unset value; sync leaves out the "economy" field while it holds.
	/// </summary>
	private string ECONOMY_VERSION = "0.0"; 


	public CurrencyTracker(){
		dataStoring = new DataStoring();
		count = 0;
		
		tracking = getLocalEvents();
		lastUpdate = getLastUpdate();
		lastEconomyVersion = getLastEconomyVersion();
	}
	/// <summary>
	/// Any difference from the stored version, including the empty value on first run, wipes and
	/// saves the totals. For example, stored "1.2" and passed "1.3" clears them and stores "1.3".
	/// </summary>
	public void initEconomyVersion(string economyVersion)
	{
		ECONOMY_VERSION = economyVersion;
		if (lastEconomyVersion != ECONOMY_VERSION)
		{
			tracking.Clear();
			dataStoring.SaveData(tracking, fileName);
			saveEconomyVersion();
		}
	}
	
	public override void identify (string id)
	{
	}

	public override void increment(string eventName, string eventValue) {
	}

	public override void peopleIncrement(string eventName, string eventValue) {
	}

	public override void trackEvent (string eventName, Dictionary<string, object> data)
	{
	}

	public override void peopleProperty(string propertyName, string propertyValue) {
	}

	public override void superProperty(string propertyName, string propertyValue) {
	}

	/// <summary>
	/// Only this overload does work; every event, derived or not, ends in add, so propertyValue
	/// must parse as a decimal.
	/// </summary>
	public override void trackEvent(string eventName, string propertyName, string propertyValue){

        Debug.Log("CurrencyTracker: Tracking " + eventName + " : " + propertyValue);

        // Paid spends record the stake and advance each play counter that is active, meaning not
        // -1.
        if ((eventName.Contains("Spin Spend") || eventName.Contains("Hand Spend")) && !eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin"))
        {
            _lastSpend = decimal.Parse(propertyValue);
            if (_playsSinceBonusCollect != -1)
                _playsSinceBonusCollect++;
            if (_playsSincePurchase != -1)
                _playsSincePurchase++;
        }
        else if ((eventName.Contains("Spin Win") || eventName.Contains("Hand Win")))
        {
            // RTP is the win divided by the last stake: spend 50, win 125 gives 2.5, added with
            // weight 1 under the name with "Spin Win" replaced. The stake is not cleared, so later
            // wins reuse it.
            if (_lastSpend != -1 && !eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin"))
            {
                decimal spend = _lastSpend;
                decimal win = decimal.Parse(propertyValue);
                decimal rtp = win / spend;

                trackWeighted(eventName.Replace("Spin Win", "Weighted Spin RTP").Replace("Hand Win", "Weighted Hand RTP"), 1, 0, rtp, false, true);

            }
        }

        if( eventName == Events.PERIODIC_CREDITS )
        {
            _playsSinceBonusCollect = 0;
            trackWeighted("Average Bonus Collect", 1, int.Parse(propertyValue), 0, true, false);
        }

        if( eventName == Events.PURCHASE_CREDITS )
        {
            _lastPurchaseQuantity = propertyValue;
            _playsSincePurchase = 0;
        }

        // Each active counter is recorded once and then set to -1, so another out-of-credits
        // without a new bonus or purchase records nothing; the purchase name embeds the quantity,
        // e.g. "Plays From Purchase 500 to OOC".
        if( eventName == Events.OUT_OF_CREDITS )
        {
            if( _playsSinceBonusCollect != -1 )
            {
                trackWeighted("Plays From Bonus to OOC", 1, _playsSinceBonusCollect, 0, true, false);
                _playsSinceBonusCollect = -1;
            }
            if( _playsSincePurchase != -1 && _lastPurchaseQuantity != string.Empty )
            {
                trackWeighted("Plays From Purchase " + _lastPurchaseQuantity + " to OOC", 1, _playsSincePurchase, 0, true, false);
                _playsSincePurchase = -1;
                _lastPurchaseQuantity = string.Empty;
            }
        }

		add(eventName, propertyValue);		
	}

	/// <summary>
	/// With a stored 10 and delta "2.5", the total becomes 12.5; the whole dictionary is saved on
	/// every call before sync is tried.
	/// </summary>
	void add(string eventName, string delta){
		decimal value = decimal.Parse(delta, NumberStyles.Any);
		if(tracking.ContainsKey(eventName)){
			decimal sum = decimal.Parse(tracking[eventName].ToString(), NumberStyles.Any);					
			tracking[eventName] = value+sum;
		}else{
			tracking.Add(eventName, value);			
		}	
		dataStoring.SaveData(tracking, fileName);
		count++;
		sync();
	}

    /// <summary>
    /// The flags decide which fields are added to or created; weights and amounts are summed per
    /// name so the server can divide amount by weight.
    /// </summary>
    void trackWeighted(string name, int weight, int amount = 0, decimal d_amount = 0, bool useAmount = false, bool useFAmount=false)
    {
        if (useAmount)
            Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + amount + " amount, " + weight + " weight");
        if (useFAmount)
            Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + d_amount + " f_amount, " + weight + " weight");

        if (weightedEvents == null)
            weightedEvents = new Dictionary<string, Dictionary<string, object>>();

        Dictionary<string, object> thisEvent;

        if (weightedEvents.ContainsKey(name))
        {
            thisEvent = weightedEvents[name];
            thisEvent["weight"] = (int)thisEvent["weight"] + weight;
            if (useAmount)
                thisEvent["amount"] = (int)thisEvent["amount"] + amount;
            if (useFAmount)
                thisEvent["f_amount"] = (decimal)thisEvent["f_amount"] + d_amount;
        }
        else
        {
            thisEvent = new Dictionary<string, object>();
            thisEvent.Add("weight", weight);
            if (useAmount)
                thisEvent.Add("amount", amount);
            if (useFAmount)
                thisEvent.Add("f_amount", d_amount);
        }

        weightedEvents.Remove(name);
        weightedEvents.Add(name, thisEvent);

    }

	IDictionary<string,object> getLocalEvents(){
		IDictionary<string, object> events = (Dictionary<string, object>)dataStoring.LoadData(fileName);		
		if(events == null){
			events = new Dictionary<string,object>();
		}		
		return events;
	}

	/// <summary>
	/// On first run it stores the current time, so the first upload waits a full interval.
	/// </summary>
	DateTime getLastUpdate(){
		DateTime date = DateTime.UtcNow;
		string lastUpdateStr = PlayerPrefs.GetString("CurrencyTrackerLastUpdate", string.Empty);
		if(lastUpdateStr == string.Empty){
			PlayerPrefs.SetString("CurrencyTrackerLastUpdate", date.ToString());
			return date;
		}
		else{
			date = DateTime.Parse(lastUpdateStr);
			return date;	
		}		
	}

	string getLastEconomyVersion()
	{
		return PlayerPrefs.GetString("CurrencyTrackerLastEconomyVersion", string.Empty);
	}

	void saveEconomyVersion()
	{
		PlayerPrefs.SetString("CurrencyTrackerLastEconomyVersion", ECONOMY_VERSION);
		this.lastEconomyVersion = ECONOMY_VERSION;
	}
	
	public override void trackCharge(string amount, Dictionary<string, object> options)
	{
	}

	/// <summary>
	/// -1 marks "no spend seen" or "counter inactive"; a bonus collect or purchase sets its counter
	/// to 0.
	/// </summary>
	private decimal _lastSpend  = -1;
	private int _playsSinceBonusCollect = -1;
	private int _playsSincePurchase = -1;
	private string _lastPurchaseQuantity = string.Empty;

	/// <summary>
	/// An upload happens only when none is pending, something was added, the API is reachable and
	/// more than minutesToUpdate have passed. A last update at 10:00 and now 10:02 gives -1, so
	/// nothing is sent.
	/// </summary>
	void sync(){
		if(synching){
			return;
		}
		if(count <= 0){
			return;
		}
		if(!App.ApiRequester.Reachable()){
			return;
		}
		TimeSpan timeSinceUpdate = DateTime.UtcNow - lastUpdate;		
		double timeDiff = timeSinceUpdate.TotalMinutes - minutesToUpdate;
		if(timeDiff <= 0){
			return;
		}
		synching = true;
		var param = new Dictionary<string, object>();
		param.Add("user_public_id", App.Player.id);
		param.Add("data", tracking);
		// The sent totals are handed to this request, so totals added before its response stay
		// for the next upload.
		tracking = new Dictionary<string, object>();
		param.Add("bucket", App.Player.playerBucket);
		if (ECONOMY_VERSION != "0.0") {
			param.Add ("economy", ECONOMY_VERSION);		
		}
		
		param.Add ("purchaser", FeatureLocker.PlayerIsPurchaser);

        if (weightedEvents != null)
        {
            param.Add("weighted_data", weightedEvents);
            weightedEvents = null;
        }

		App.ApiRequester.DoPost("/api/events", param, onRequestResponse, 10, false, false);
	}

	/// <summary>
	/// cleanup runs on any callback, whatever the response holds.
	/// </summary>
	void onRequestResponse(string method, Dictionary<string, object> response){
		// The response content is ignored; any callback drops the totals it sent.
		synching = false;
		cleanup();
	}

	/// <summary>
	/// Saving the fresh dictionary replaces the stored file, which still held the totals just sent,
	/// so those are not sent again after a restart.
	/// </summary>
	void cleanup(){
		count = 0;
		lastUpdate = DateTime.UtcNow;
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", lastUpdate.ToString());		
		try{
			dataStoring.SaveData(tracking, fileName);
		}catch(Exception e){
			Debug.LogException(e);
		}
	}

}
