/*
 * Keeps the player's club state in one persistent singleton: it queues earned club points, sends
 * them with a PUT to the clubs endpoint, and rebuilds club info, bonus totals and milestone
 * progress from each response. Totals come from the server, while the amounts already claimed live
 * in PlayerPrefs. Each successful sync therefore loads or resets the claimed values, rolls them
 * over when the ranking day moves on, recomputes what is claimable and saves again. Collect
 * methods pay credits through the player, advance the claimed values and save. Leaderboard, club
 * page and join requests use the same endpoint, and results reach listeners as notifications named
 * by the public constants.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using pririto.net;

/// <summary>
/// Club manager singleton to maintain state, handle communications with server, and track analytics
/// </summary>
public class ClubManager : MonoSingletonSelfGenerating<ClubManager> {

	#region Club Data

	/// <summary>
	/// Set by a club page response for another club; userClubInfo below is replaced on every
	/// successful sync or join response.
	/// </summary>
	public static ClubInfo visitedClubInfo { get; private set; }
	public static ClubInfo userClubInfo { get; private set; }

	/// <summary>
	/// Filled from the user's member entry on a successful sync and stays empty until then.
	/// </summary>
	public static string ServerUserFbid = string.Empty;

	/// <summary>
	/// Claimable amounts set by CalculateRewards; the two milestone values are counts of unclaimed
	/// milestone levels, not credit amounts.
	/// </summary>
	public decimal availableClubRankBonus { get; private set; }
	public int availableClubMilestoneBonus { get; private set; }
	public int availablePrevClubMilestoneBonus { get; private set; }
	public decimal availableClubMvpBonus { get; private set; }

    private int _clubUserRank = 0;
    public int clubUserRank { get { return _clubUserRank; } }
	public int clubPrevUserContribution { get { return prev_user_contribution; } }

	#endregion

	#region Milestone and Rank Rewards

	/// <summary>
	/// Built lazily by InitMilestoneRewards on first use by getMilestoneFromClubsScore,
	/// getRewardForMilestone or the leaderboard response.
	/// </summary>
	private List<decimal> _milestoneThresholds = null;
	private List<int> _milestoneRewards = null;
	private List<decimal> clubRankRewards = null;

	/// <summary>
	/// Minutes between lobby resyncs, compared against TotalMinutes by ClubSceneManager.
	/// </summary>
	public const float TimeBetweenUpdateClubs = 5f;

	/// <summary>
	/// Returns the threshold just below the next one for this score; 0 while fewer than two
	/// milestones have been reached. With 1200 points the milestone is 3, so this returns 1000.
	/// </summary>
	public decimal lastThreshold(decimal clubScore ) {
		int lastMilestoneIdx = getMilestoneFromClubsScore(clubScore)- 2;
		if (lastMilestoneIdx < 0) {
			return 0;
		}
		return _milestoneThresholds[lastMilestoneIdx];
	}

	/// <summary>
	/// Returns the first threshold above the score, e.g. 1200 gives milestone 3 and index 2, which
	/// is 2000; once the score reaches the top threshold the milestone stays at the list count, so
	/// the last threshold is returned.
	/// </summary>
	public decimal nextThreshold(decimal clubScore ) {
		int nextMilestoneIdx = getMilestoneFromClubsScore(clubScore) - 1;
		return _milestoneThresholds[nextMilestoneIdx];
	}

	/// <summary>
	/// The milestone is one more than the number of thresholds the score has reached, capped at the
	/// list count: 0 gives 1, 500 gives 2, 2500 gives 4, and anything from 500000 upward gives 12.
	/// </summary>
	public int getMilestoneFromClubsScore(decimal clubScore ) {
		if (_milestoneThresholds == null) {
			InitMilestoneRewards ();
		}
		for (int i = 0; i < _milestoneThresholds.Count; ++i ) {
			if(_milestoneThresholds[i] > clubScore ) {
				return i + 1 ;
			}
		}
		return _milestoneThresholds.Count ;
	}

	/// <summary>
	/// Maps a 1-based level to its threshold: level 1 is 500, levels below 1 give 0, and levels
	/// beyond the list clamp to the last threshold.
	/// </summary>
	public decimal getMilstoneScore(int milestoneLevel) {
		int index = milestoneLevel - 1;
		if ( index < 0 ) {
			return 0;
		}else if ( index >= _milestoneThresholds.Count) {
			return _milestoneThresholds[_milestoneThresholds.Count - 1];
		}else {
			return _milestoneThresholds[index];
		}
	}

    /// <summary>
    /// Previous-day rank of the user within the club and of the club on the leaderboard; when the
    /// server gives 0, the top-previous-day list or the previous leaderboard fills it in.
    /// </summary>
    private int _clubUserPrevRank = 0;
    private int _clubPrevLeaderboardRank = 0;
	public int clubPrevLeaderboardRank { get { return _clubPrevLeaderboardRank; } }
	public int clubUserPrevRank { 
		get { 
			return _clubUserPrevRank; 
		}
	}

    public List<ClubStat> leaderboard { get { return _leaderboard; } }
	public List<ClubStat> leaderboardPrev { get { return _leaderboardPrev; } }

    /// <summary>
    /// Math.Min keeps GetRange inside the list when it holds fewer than limit entries.
    /// </summary>
    public List<ClubStat> getLeaderboardPrev( int limit = 10 ) { 
        return leaderboardPrev.GetRange(0, Math.Min(leaderboardPrev.Count, limit)); 
    }

	private void InitMilestoneRewards() {
		_milestoneThresholds = new List<decimal> {
			500,
			1000,
			2000,
			3500,
			5000,
			10000,
			20000,
			50000,
			100000,
			200000,
			500000,
			1000000
		};

		// Reward per milestone, indexed in step with _milestoneThresholds, so both lists must keep
		// the same length.
		_milestoneRewards = new List<int> {
			15,
			25,
			50,
			75,
			125,
			250,
			750,
			1250,
			2500,
			7500,
			12500,
			25000
		};

		// Credits for leaderboard ranks 1 to 10 in order; getClubRankReward scales them by the
		// reward multiplier and gives 0 outside this range.
		clubRankRewards = new List<decimal>() {
			50000.0m,
			25000.0m,
			12500.0m,
			7500.0m,
			5000.0m,
			2500.0m,
			2500.0m,
			2500.0m,
			2500.0m,
			2500.0m,
		};

	}

	#endregion

    
	#region WelcomeBonus

	private static decimal welcomeBonusAmount = 500;
	private static string firstTimeInClubsKey = "first_time_in_clubs";

	public decimal WelcomeBonusAmount {
		// Scaled by the multiplier from the last successful sync, which starts at 1.
		get { return ClubManager.welcomeBonusAmount * this.rewardMultiplier; }
	}

	public static decimal EconomyBasedWelcomeBonusAmount {
		get { 
			UnityEngine.Debug.LogError ("ClubManager.EconomyBasedWelcomeBonusAmount is deprecated, please use ClubManager.Instance.WelcomeBonusAmount" );
			return ClubManager.welcomeBonusAmount * (decimal)Economy.clubIncentiveMultiplier; 
		}
	}

	public static bool UserIsClubsNoob
	{
		get {
			// True until ClubsWelcomeBonusCollect stores 1 under the key; a missing key reads as
			// 0.
			return UnityEngine.PlayerPrefs.GetInt (ClubManager.firstTimeInClubsKey, 0) < 1;
		}
	}

	#endregion

	#region Requests

    
    public DateTime syncTime { get; private set; }
	/// <summary>
	/// synching marks a request in flight, contributionToSync holds points earned but not yet
	/// confirmed by the server, and responseSuccessSync records whether the last response
	/// succeeded.
	/// </summary>
	private bool synching = false;
	private int contributionToSync = 0;
	public bool responseSuccessSync;

    private const string ClubsUrl = "/api/clubs/";

    public const string OnClubSyncResponse = "OnClubSyncResponse";
    public const string OnClubLeaderboardResponse = "OnClubLeaderboardResponse";
    public const string OnClubClubInfoResponse = "OnClubClubInfoResponse";

    /// <summary>
    /// Set by a sync response whose ranking day moved past the stored one; ClubSceneManager reads
    /// it to decide on showing the daily report.
    /// </summary>
    public static bool hasRolledOver = false;
	private decimal rewardMultiplier = 1;


	/// <summary>
	/// Static entry point that forwards to the singleton and does nothing when there is no
	/// instance.
	/// </summary>
	public static void contribute( int contribution, ContributionCondition condition, bool showBannerImmediately = true )
	{
		if( MonoSingletonSelfGenerating<ClubManager>.Instance == null ) {
			return ;
		}
		MonoSingletonSelfGenerating<ClubManager>.Instance.contributeClubs (contribution, condition, showBannerImmediately);
	}

	/// <summary>
	/// Points are queued for the server only on non-company devices, while company devices get a
	/// trace entry instead. The challenge contribution and the banner happen either way, and sync
	/// then decides whether a request actually goes out.
	/// </summary>
	public void contributeClubs( int contribution, ContributionCondition condition, bool showBannerImmediately = true )
    {
		if (!FeatureLocker.FeatureExists (FeatureLocker.FEATURE_CLUBS) || !FeatureLocker.IsFeatureUnlocked (FeatureLocker.FEATURE_CLUBS, Settings.BUILD_TYPE)) {
			return;
		}
		if (!AllowedDevices.CompanyDevice ()) {
			contributionToSync += contribution;
		}

		// Add Challenge-Specific Club Points
		ChallengeManager.Contribute( ClubChallengeType.CLUB_POINTS, contribution, false );

		// Add to Event Tracking Queue
		if( AllowedDevices.CompanyDevice() ){
			TraceClubPoints( contribution, condition );
		}

		if (showBannerImmediately) {
			ClubScoreNotificationManager.ClubContribution (contribution, condition);
		}
        sync(); // server doesn't send general club info with score response...
    }

    /// <summary>
    /// Guards run in order: feature lock, a 20 second wait while a request is in flight, a 5 minute
    /// reuse of the last success when nothing is queued, reachability, and a player id. Only then
    /// is a PUT sent to the player's clubs URL with the queued points and challenge data.
    /// </summary>
    public void sync(bool force=false)
    {
		if (!FeatureLocker.FeatureExists (FeatureLocker.FEATURE_CLUBS) || !FeatureLocker.IsFeatureUnlocked (FeatureLocker.FEATURE_CLUBS, Settings.BUILD_TYPE)) {
			return;
		}

		// only sync if its been at least 20 seconds
		if (synching) {
			TimeSpan delta = DateTime.UtcNow - syncTime;
			if (delta.TotalSeconds < 20) {
				return;
			}
		}

		// force a sync, usually the queued contribution
		if (force) {
			// Clearing the success flag skips the 5 minute reuse below, so a request goes out
			// unless one is already in flight.
			responseSuccessSync = false;
		}
        
		// only resync if its been more than 5 minutes
		if (responseSuccessSync && contributionToSync == 0) {
			TimeSpan delta = DateTime.UtcNow - syncTime;
			if (delta.TotalMinutes < 5) {
                // Listeners still get a success notification, so callers can treat a reused result
                // like a fresh one.
                NotificationCenter.DefaultCenter.PostNotification(null, OnClubSyncResponse, new Hashtable { { "success", true } });
                return;
			}
		}

		if (App.ApiRequester == null || !App.ApiRequester.Reachable ()) {
			return;
		}
		// syncTime and synching are set before the player id check, so an empty id still holds off
		// further syncs for 20 seconds.
		syncTime = DateTime.UtcNow;
		synching = true;

		Player player =  global::App.Player;
		// An id of a single space also counts as missing.
		if (string.IsNullOrEmpty (player.id) || player.id == " ") {
			return;
		}
            
        var outgoingData = new Dictionary<string, object>();

        // Without queued points, the plain response handler is used and nothing is taken off the
        // queue.
        Action<string, Dictionary<string, object>> onResponse = onRequestResponse;

        // Only a positive queued total is sent; a successful response takes the sent points off the
        // queue, so points added while the request is in flight stay queued.
        if (contributionToSync > 0) {
			outgoingData.Add("contribution", contributionToSync);

            int sent = contributionToSync;
            onResponse = (method, clubData) => onContributedWithServer(method, clubData, sent);
		}

        // Passed by ref so the challenge manager can add to, or replace, the request body.
        MonoSingletonSelfGenerating<ChallengeManager>.Instance.AddChallengeContribution(ref outgoingData);

		global::App.ApiRequester.DoPut( string.Format( "{0}{1}", ClubsUrl, player.id), outgoingData, onResponse, 10, true, false );
		// Cleared as the request is sent; onRequestResponse sets it again only on success.
		responseSuccessSync = false;
	}

	/// <summary>
	/// Runs the normal handler first so responseSuccessSync reflects this response. For example,
	/// with 30 points sent and 20 more queued during the request, success leaves 20 queued and
	/// failure leaves all 50.
	/// </summary>
	private void onContributedWithServer(string method, Dictionary<string,object> clubData, int sent) {
		this.onRequestResponse (method, clubData);

		// the server is up-to-date now with the score it was sent
		if (this.responseSuccessSync) {
			contributionToSync -= sent;
		}
	}

	/// <summary>
	/// Handles every sync and join response. A failure posts success false with the first server
	/// error, if one is given, and leaves the cached club data unchanged.
	/// </summary>
	private void onRequestResponse(string method, Dictionary<string,object> clubData) {
		// Reset first so that a failed or same-day response never reports a rollover and a new
		// sync is allowed at once.
		hasRolledOver = false;
		synching = false;

		if (clubData == null || !clubData.ContainsKey ("success") || !(bool)clubData ["success"]) {
            Hashtable data = new Hashtable { { "success", false } };
			if (clubData != null && clubData.ContainsKey ("errors") ) {
				data.Add ("error", (string)( clubData ["errors"] as List<object> )[0]);
			}
            NotificationCenter.DefaultCenter.PostNotification(null, OnClubSyncResponse, data);
			return;
		}
			
		this.responseSuccessSync = true;

		userClubInfo = new ClubInfo (clubData);

		userClubInfo.isUserClub = true;
		// The club's previous and current scores serve as the milestone totals that the claimed
		// values are compared with.
		prev_total_milestone = userClubInfo.prevScore;
		curr_total_milestone = userClubInfo.score;
		// Converting with ToString before parsing accepts the value whatever numeric or string
		// type the response holds.
		total_rank_bonus = decimal.Parse (clubData ["rank_bonus"].ToString());
		prev_total_rank_bonus = decimal.Parse (clubData ["previous_rank_bonus"].ToString ());
		rewardMultiplier = decimal.Parse (clubData ["reward_multiplier"].ToString ());
		_clubPrevLeaderboardRank = int.Parse (clubData ["previous_leaderboard_rank"].ToString ());
        if (userClubInfo.userMemberInfo != null) {
            MonoSingletonSelfGenerating<SocialManager>.Instance.SetPlayerProperties(userClubInfo.userMemberInfo);
            ServerUserFbid = userClubInfo.userMemberInfo.fbid;
            _clubUserRank = userClubInfo.userMemberInfo.rank;
            total_mvp_bonus = userClubInfo.userMemberInfo.mvpBonus;
            prev_total_mvp_bonus = userClubInfo.userMemberInfo.prevMvpBonus;
            int mvpUserRank = userClubInfo.topPrevoiusDay.IndexOf(userClubInfo.userMemberInfo);
            _clubUserPrevRank = userClubInfo.userMemberInfo.prevRank;
            // When the member entry has no previous rank, the user's position in the
            // top-previous-day list supplies it, e.g. index 2 becomes rank 3.
            if (_clubUserPrevRank == 0 && mvpUserRank >= 0) {
                _clubUserPrevRank = mvpUserRank + 1;
            }
            new DailyAverageCalculator( "Average Club Rank" ).Calculate( userClubInfo.rank );
            new DailyAverageCalculator( "Average MVP Rank" ).Calculate( userClubInfo.userMemberInfo.rank );
        }

		rankedOn = DateTime.Parse (clubData ["ranked_on"].ToString ());
        // A missing key means no claimed state is stored for this club, as on the first sync or
        // right after a successful join. In that case every current total is treated as already
        // claimed, so nothing carried over can be collected.
        bool rollover_server_changed = !PlayerPrefs.HasKey("lastClubRankedOn");
		if (rollover_server_changed)
		{
			SetNewMember ();
		}
		else
		{
			LoadClubBonus ();
		}
			
			
		// SetNewMember makes lastRanked equal rankedOn, so only a stored older day produces a
		// positive gap. A gap of exactly one day counts as yesterday, e.g. stored day D and server
		// day D+1, while a longer gap gives up yesterday's unclaimed milestones.
		TimeSpan dayChanged = rankedOn - lastRanked;
        double daysChanged = dayChanged.TotalDays;

        if (daysChanged > 0) {
			rollover (daysChanged == 1);
			hasRolledOver = true;
		}
			
        // Rewards are computed after the rollover and saved with the new rankedOn, which becomes
        // the stored day for the next comparison.
        CalculateRewards ();
        SaveClubBonus ();

        if (clubData.ContainsKey("server_epoch")) {
            // The offset from the server clock drives clubDayCountdown.
            calculateServerOffsetTime((int)clubData["server_epoch"]);
        }

        if (clubData.ContainsKey("challenge_data") && MonoSingletonSelfGenerating<ChallengeManager>.Instance != null) {
			MonoSingletonSelfGenerating<ChallengeManager>.Instance.UpdateData( (Dictionary<string, object>)clubData ["challenge_data"], hasRolledOver, rollover_server_changed );
        }

        
        if(hasRolledOver)
        {
            // Runs while lastRanked still holds the old day, so it sees the same day gap as the
            // rollover above.
            TrackRolloverEvent();
        }
        
        NotificationCenter.DefaultCenter.PostNotification(null, OnClubSyncResponse, new Hashtable { { "success", true } });
    }

	private DateTime lastRanked;
	private DateTime rankedOn;

	#endregion

    #region outercore methods

    /// <summary>
    /// Totals come from the server, while the collected values record how far the user has claimed;
    /// SaveClubBonus and LoadClubBonus keep the collected values in PlayerPrefs.
    /// </summary>
    public decimal prev_total_milestone { get; private set; }
    public decimal prev_collected_milestone { get; private set; }
    public decimal curr_total_milestone { get; private set; }
    public decimal curr_collected_milestone { get; private set; }

    /// <summary>
    /// Cumulative MVP and rank bonus totals from the server, their previous totals, and the totals
    /// already claimed, all compared by CalculateRewards.
    /// </summary>
    private decimal total_mvp_bonus;
    private decimal total_rank_bonus;
    private decimal prev_total_rank_bonus;
    private decimal prev_total_mvp_bonus;
    private decimal collected_mvp_bonus;
    private decimal collected_rank_bonus;

    /// <summary>
    /// Writes the claimed values together with the current rankedOn; numRewards returns 0 until
    /// lastClubRankedOn exists.
    /// </summary>
    private void SaveClubBonus() {
        PlayerPrefs.SetString("lastClubRankedOn", rankedOn.ToString());
        PlayerPrefs.SetString("prev_collected_milestone", prev_collected_milestone.ToString());
        PlayerPrefs.SetString("prev_user_contribution", prev_user_contribution.ToString());
        PlayerPrefs.SetString("curr_collected_milestone", curr_collected_milestone.ToString());
        PlayerPrefs.SetString("curr_user_contribution", curr_user_contribution.ToString());

        PlayerPrefs.SetString("collected_mvp_bonus", collected_mvp_bonus.ToString());
        PlayerPrefs.SetString("collected_rank_bonus", collected_rank_bonus.ToString());
        PlayerPrefs.Save ();
    }

	/// <summary>
	/// Marks everything the server reports as already claimed, so a fresh member cannot collect
	/// past bonuses.
	/// </summary>
	private void SetNewMember()
	{
		lastRanked = rankedOn;
		prev_collected_milestone = prev_total_milestone;
		prev_user_contribution = 0;
		// Queued points are still held when this runs, so taking them off keeps milestones they
		// crossed claimable: total 1200 with 300 queued gives 900, which is milestone 2 against 3,
		// so one level stays open. Math.Max stops the value going below zero.
		curr_collected_milestone = System.Math.Max( ( curr_total_milestone - this.contributionToSync ), 0 );
		curr_user_contribution = 0;
        collected_mvp_bonus = total_mvp_bonus;
        collected_rank_bonus = total_rank_bonus;
    }

    private void LoadClubBonus() {
        // The defaults make a missing value read as the epoch or zero, though this path runs only
        // when lastClubRankedOn exists.
        lastRanked = DateTime.Parse(PlayerPrefs.GetString("lastClubRankedOn", "1970-01-01"));
        prev_collected_milestone = decimal.Parse(
			PlayerPrefs.GetString("prev_collected_milestone", "0")
		);
		prev_user_contribution = int.Parse(PlayerPrefs.GetString("prev_user_contribution", "0"));
		curr_collected_milestone = decimal.Parse(
			PlayerPrefs.GetString("curr_collected_milestone", "0")
		);
		curr_user_contribution = int.Parse(PlayerPrefs.GetString("curr_user_contribution", "0"));

		collected_mvp_bonus = decimal.Parse(PlayerPrefs.GetString("collected_mvp_bonus", "0"));
		collected_rank_bonus = decimal.Parse(PlayerPrefs.GetString("collected_rank_bonus", "0"));
    }

    private void TrackRolloverEvent()
    {
        TimeSpan dayChanged = rankedOn - lastRanked;
        int participation = 0;
        // Participation counts members with any points on the previous day.
        for(int i = 0; i < userClubInfo.members.Count; i++)
        {
            if(userClubInfo.members[i].prevContribution > 0)
            {
                participation++;
            }
        }        
        int userPrevContribution = userClubInfo.userMemberInfo == null ? 0 : userClubInfo.userMemberInfo.prevContribution;
        int highestContribution = Math.Max(PlayerPrefs.GetInt("highest_contribution"), userPrevContribution);
        float totalDays = PlayerPrefs.GetFloat("clubs_TotalDays", 0);
        float averageContribution = PlayerPrefs.GetFloat("clubs_average_contribution", 0);
        // Running average weighted by days: a stored average of 100 over 4 days, a 1 day gap and
        // 200 points yesterday give (400 + 200) / 5 = 120.
        float totalContribution = averageContribution * totalDays;
        totalDays += (float)dayChanged.TotalDays;
        averageContribution = (totalContribution + userPrevContribution) / totalDays;
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Club Name", userClubInfo.name);
        args.Add("Participated Members", participation);
        args.Add("User Contributed", userPrevContribution > 0);
        args.Add("Total Club Points by User", userClubInfo.prevScore);
        args.Add("Highest Points Contributed", highestContribution);
        args.Add("Average User Contribution", averageContribution);
        args.Add("Club Rank", _clubPrevLeaderboardRank);
        args.Add("User Rank", userClubInfo.userMemberInfo == null ? 0 : userClubInfo.userMemberInfo.prevRank);
        args.Add("User Name", App.Player.Properties.profile_name);
        // These flags measure the gap since the last stored ranking day.
        args.Add("Active in the past 7 days", dayChanged.TotalDays <= 7);
        args.Add("Active in the past 3 days", dayChanged.TotalDays <= 3);
        args.Add("Active in the past 1 days", dayChanged.TotalDays <= 1);
        args.Add("date", DateTime.UtcNow.ToString());
        ChallengerResult result = MonoSingletonSelfGenerating<ChallengeManager>.Instance.getChallengeResult ();
        args.Add("Club in Challenge", result != null);
        args.Add("User Contributed in Challenge", MonoSingletonSelfGenerating<ChallengeManager>.Instance.cachedPreviousContribution > 0);
        args.Add("Total Contribution in Challenge", MonoSingletonSelfGenerating<ChallengeManager>.Instance.cachedPreviousContribution);
        App.Tracker.track(Events.CLUB_ROLLOVER, args, false);

        PlayerPrefs.SetFloat("clubs_TotalDays", totalDays);
        PlayerPrefs.SetFloat("clubs_average_contribution", averageContribution);
        PlayerPrefs.SetInt("highest_contribution", highestContribution);

        // Let's just take this opportunity to save, any unsaved data will likely not be relevant later
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A one-day step moves today's claimed state to yesterday, so its unclaimed milestones stay
    /// collectable; a longer gap sets yesterday as fully claimed. Either way, today's claimed score
    /// restarts at 0.
    /// </summary>
    private void rollover( bool lastDateWasYesterday ) {
        if ( lastDateWasYesterday ) {
            this.prev_collected_milestone = this.curr_collected_milestone;
            this.prev_user_contribution = this.curr_user_contribution;
        }else {
            this.prev_collected_milestone = this.prev_total_milestone;
            this.prev_user_contribution = 0;
        }
        this.curr_collected_milestone = 0;
    }

    private void CalculateRewards() {
        // Totals are cumulative, so the latest award is the total minus the previous total,
        // offered only while the claimed total is behind: total 75000, previous 50000 and claimed
        // 50000 give 25000.
        availableClubRankBonus = collected_rank_bonus < total_rank_bonus ? total_rank_bonus - prev_total_rank_bonus : 0;
        // Milestone counts are differences of getMilestoneFromClubsScore: a total of 2500
        // (milestone 4) against 0 claimed (milestone 1) gives 3 unclaimed levels.
        availableClubMilestoneBonus = this.getMilestoneFromClubsScore(this.curr_total_milestone) - this.getMilestoneFromClubsScore(this.curr_collected_milestone);
        availableClubMvpBonus = collected_mvp_bonus < total_mvp_bonus ? total_mvp_bonus - prev_total_mvp_bonus : 0;
        availablePrevClubMilestoneBonus = this.getMilestoneFromClubsScore(this.prev_total_milestone) - this.getMilestoneFromClubsScore(this.prev_collected_milestone);
    }

    /// <summary>
    /// Collecting marks the whole current total as claimed, so the bonus stays 0 until the server
    /// total grows again.
    /// </summary>
    public void collectClubRankBonus() {
		if ( this.availableClubRankBonus > 0 ) {
			global::App.Player.AddCredits( availableClubRankBonus );
			collected_rank_bonus = total_rank_bonus;
            availableClubRankBonus = 0;
            SaveClubBonus ();
			global::App.Player.SaveState();
		}
    }
    public void collectClubMvpBonus() {
		if ( this.availableClubMvpBonus > 0 ) {
			global::App.Player.AddCredits( availableClubMvpBonus );
			collected_mvp_bonus = total_mvp_bonus;
            availableClubMvpBonus = 0;
            SaveClubBonus ();
			global::App.Player.SaveState();
		}
    }
    /// <summary>
    /// Levels are 1-based threshold indexes; e.g. level 3 pays getRewardForMilestone(3), which is
    /// 50 times the multiplier, and moves the claimed score to 2000.
    /// </summary>
    public void collectClubMilestoneBonus(int milestoneLevel) {
        decimal newMilestone = this.getMilstoneScore(milestoneLevel);
		// A level above the current score, or one already taken, is ignored; collecting sets the
		// collected score to that level's threshold, so lower levels count as taken.
		if ( newMilestone > this.curr_total_milestone || newMilestone <= this.curr_collected_milestone ) {
			return;
		}
        this.ClubsTodayMilestoneCollect(this.getRewardForMilestone(milestoneLevel));
        this.curr_collected_milestone = newMilestone;
        SaveClubBonus ();
        CalculateRewards ();
    }
    /// <summary>
    /// Works like the version for today, checked against yesterday's totals.
    /// </summary>
    public void collectYesterdayClubMilestoneBonus(int milestoneLevel) {
        decimal newMilestone = this.getMilstoneScore(milestoneLevel);
		if ( newMilestone > this.prev_total_milestone || newMilestone <= this.prev_collected_milestone ) {
			return;
		}
        this.ClubsYesterdayMilestoneCollect(this.getRewardForMilestone(milestoneLevel));
        this.prev_collected_milestone = newMilestone;
        SaveClubBonus ();
        CalculateRewards ();
    }


	#endregion

	#region Clubs Rewards

	/// <summary>
	/// Give the user credits for joining the clubs program
	/// </summary>
	public void ClubsWelcomeBonusCollect() {
		// The flag is stored before paying so that UserIsClubsNoob turns false.
		PlayerPrefs.SetInt (ClubManager.firstTimeInClubsKey, 1);
		global::App.Player.AddCredits(this.WelcomeBonusAmount);
		PlayerPrefs.Save ();
	}


	public void ClubsYesterdayMilestoneCollect(decimal amount) {
		global::App.Player.AddCredits(amount);
		global::App.Player.SaveState ();

	}

	public void ClubsTodayMilestoneCollect(decimal amount) {
		global::App.Player.AddCredits(amount);
		global::App.Player.SaveState ();
	}

	/// <summary>
	/// Each unclaimed milestone level counts on its own, while the rank, MVP, welcome and
	/// challenger rewards count once each; the result is 0 before the first saved sync.
	/// </summary>
	public static int numRewards {
		get {
			int rewardCount = 0;
			if (!UnityEngine.PlayerPrefs.HasKey ("lastClubRankedOn")) {
				return 0;
			}
			if (MonoSingletonSelfGenerating<ClubManager>.Instance == null) {
				return 0;
			}
			if (ClubManager.UserIsClubsNoob) {
				rewardCount++;
			}
			if (MonoSingletonSelfGenerating<ClubManager>.Instance.availablePrevClubMilestoneBonus > 0) {
				rewardCount += MonoSingletonSelfGenerating<ClubManager>.Instance.availablePrevClubMilestoneBonus;
			}
			if (MonoSingletonSelfGenerating<ClubManager>.Instance.availableClubRankBonus > 0) {
				rewardCount++;
			}
			if (MonoSingletonSelfGenerating<ClubManager>.Instance.availableClubMilestoneBonus > 0) {
				rewardCount += MonoSingletonSelfGenerating<ClubManager>.Instance.availableClubMilestoneBonus;
			}
			if (MonoSingletonSelfGenerating<ClubManager>.Instance.availableClubMvpBonus > 0) {
				rewardCount++;
			}
			if (!MonoSingletonSelfGenerating<ChallengeManager>.Instance.getChallengerRewardCollected ()) {
				rewardCount++;
			}
			return rewardCount;
		}
	}

	/// <summary>
	/// Level 1 pays 15 and level 12 pays 25000, each scaled by the multiplier; out-of-range levels
	/// pay 0.
	/// </summary>
	public decimal getRewardForMilestone(int milestone) {
		if ( this._milestoneRewards == null ) {
			InitMilestoneRewards ();
		}

		if ( milestone <= 0 || milestone > this._milestoneRewards.Count ) {
			return 0;
		}
		return _milestoneRewards[milestone - 1] * this.rewardMultiplier;
	}

	#endregion

	#region Clubs Countdown

	/// <summary>
	/// The offset is server time minus local UTC, so a server 30 seconds ahead gives +30 seconds,
	/// which clubDayCountdown adds back.
	/// </summary>
	private void calculateServerOffsetTime( int serverEpoch ) {
		DateTime serverTime = new DateTime (1970,1,1,0,0,0, DateTimeKind.Utc).AddSeconds( serverEpoch );
		_serverOffsetTime = serverTime - DateTime.UtcNow;
	}

	private TimeSpan _serverOffsetTime = new TimeSpan (0, 0, 0);

	/// <summary>
	/// Time left until the next midnight on the server-adjusted UTC clock, e.g. 22:30 gives 1:30.
	/// </summary>
	public TimeSpan clubDayCountdown {
		get {
			DateTime now = DateTime.UtcNow + _serverOffsetTime;
			DateTime dayStart = new DateTime (now.Year, now.Month, now.Day, 0, 0, 0).AddDays (1); 
			return dayStart - now;
		}
	}

	#endregion

	#region Leaderboard

    private List<ClubStat> _leaderboard;
	private List<ClubStat> _leaderboardPrev;

	/// <summary>
	/// Uses the same clubs URL as sync, but with GET; the response fills both leaderboards.
	/// </summary>
	public void GetLeaderboards() {
		Player player = global::App.Player;
		if (string.IsNullOrEmpty (player.id) || player.id == " ") {
			return;
		}

		global::App.ApiRequester.DoGet (
			string.Format ("{0}{1}", ClubsUrl, player.id),
			onLeaderboardRequestResponse,
			true,
			false
		);
	}

	/// <summary>
	/// Reads userClubInfo, so a successful sync must have run first; its rank and public id mark
	/// the user's club.
	/// </summary>
	private void onLeaderboardRequestResponse(string method, Dictionary<string,object> leaderboardData) {
		if (leaderboardData == null || !leaderboardData.ContainsKey ("success") || !(bool)leaderboardData ["success"]) {
			NotificationCenter.DefaultCenter.PostNotification (null, OnClubLeaderboardResponse, new Hashtable { { "success", false } });
			return;
		}

		userClubInfo.rank = (int)leaderboardData ["leaderboard_rank"];


		if ( this.clubRankRewards == null ) {
			InitMilestoneRewards ();
		}

		List<object> leaderboard = (List<object>)leaderboardData ["leaderboard_top"];
		_leaderboard = new List<ClubStat> ();

		// Ranks come from list position starting at 1, and each gets its rank reward; the current
		// list matches the user's club by rank, the previous list by public id.
		int rank = 0;
		foreach (object clubObject in leaderboard) {
			rank += 1;

			decimal bonus = this.getClubRankReward (rank);

			Dictionary<string, object> clubData = (Dictionary<string, object>)clubObject;
			ClubStat clubStat = new ClubStat (
				                    (string)clubData ["public_id"],
				                    rank,
				                    (string)clubData ["name"],
				                    (int)clubData ["score"],
				                    rank == userClubInfo.rank,
                                    bonus
			                    );

			_leaderboard.Add (clubStat);
		}

		List<object> previousLeaderboard = (List<object>)leaderboardData ["previous_leaderboard_top"];
		_leaderboardPrev = new List<ClubStat> ();

		rank = 0;
		foreach (object clubObject in previousLeaderboard) {
			rank += 1;
            
			decimal prevbonus = this.getClubRankReward (rank);
			
			Dictionary<string, object> clubData = (Dictionary<string, object>)clubObject;
			ClubStat clubStat = new ClubStat (
				                    (string)clubData ["public_id"],
				                    rank,
				                    (string)clubData ["name"],
				                    (int)clubData ["previous_score"],
				                    (string)clubData ["public_id"] == userClubInfo.publicId,
                                    prevbonus
			                    );
            
			_leaderboardPrev.Add (clubStat);

            // Fills in the previous club rank only when the sync response gave 0.
            if (_clubPrevLeaderboardRank == 0 && clubStat.publicId == userClubInfo.publicId) {
				_clubPrevLeaderboardRank = rank;
			}
		}
		NotificationCenter.DefaultCenter.PostNotification (null, OnClubLeaderboardResponse, new Hashtable { { "success", true } });
	}

    public decimal getClubRankReward( int rank ) {
		if (rank <= 0 || rank > clubRankRewards.Count) {
			return 0;
		}
		return clubRankRewards [rank - 1] * this.rewardMultiplier;
	}

	#endregion

	#region Club Page

	/// <summary>
	/// Points the user contributed yesterday and today, kept in PlayerPrefs with the claimed
	/// milestones.
	/// </summary>
	private int prev_user_contribution;
	private int curr_user_contribution;

	/// <summary>
	/// Loads another club's page; the response sets visitedClubInfo and posts OnClubSyncResponse,
	/// the same notification that sync uses.
	/// </summary>
	public void GetClubInformation(string publicId) {
		if (string.IsNullOrEmpty (publicId)) {
			return;
		}

		Player player =  global::App.Player;
		if (string.IsNullOrEmpty (player.id.Trim ())) {
			return;
		}
		global::App.ApiRequester.DoGet (
			string.Format ("{0}{1}?club_id={2}", ClubsUrl, player.id, publicId),
			onClubRequestResponse,
			true,
			false
		);
	}

	private void onClubRequestResponse(string method, Dictionary<string,object> clubData) {
		if (clubData == null || !clubData.ContainsKey ("success") || !(bool)clubData ["success"]) {
			NotificationCenter.DefaultCenter.PostNotification (null, OnClubSyncResponse, new Hashtable { { "success", false } });
			return;
		}

		ClubManager.visitedClubInfo = new ClubInfo(clubData);
		ClubManager.visitedClubInfo.isUserClub = false;

		NotificationCenter.DefaultCenter.PostNotification (null, OnClubSyncResponse, new Hashtable { { "success", true } });
	}

	/// <summary>
	/// Does nothing when the user is already in that club.
	/// </summary>
	public void JoinClub(string publicId) {
		Player player =  global::App.Player;
		if ( string.IsNullOrEmpty (player.id.Trim ()) ) {
			return;
		}
		if ( string.IsNullOrEmpty (publicId) ) {
			return;
		}

		if (userClubInfo.publicId == publicId) {
			return;
		}

		global::App.ApiRequester.DoPut (
			string.Format ("{0}{1}", ClubsUrl, player.id),
			new Dictionary<string, object> {
				{ "join_club_id", publicId }
			},
			onJoinClubResponse,
			10,
			true,
			false
		);
	}

	/// <summary>
	/// Deleting the stored ranking day makes onRequestResponse treat the new club through
	/// SetNewMember, so claim state from the old club is not carried over.
	/// </summary>
	private void onJoinClubResponse(string method, Dictionary<string,object> clubData) {
		if ( clubData != null && clubData.ContainsKey("success") && (bool)clubData["success"] ) {
            PlayerPrefs.DeleteKey("lastClubRankedOn");
            PlayerPrefs.Save();
		}
		onRequestResponse (method, clubData);
	}

	#endregion

	#region Debug Custom Club Tracing

	/// <summary>
	/// Holds at most the ten newest entries; the eleventh enqueue drops the oldest.
	/// </summary>
	private Queue<string> traceClubPoints = new Queue<string>();
	public Queue<string> DebugTraceClubPoints {
		get {
			return traceClubPoints;
		}
	}
    public static int ClubPointsEarned_CollectBonus = 10;
    public static int ClubPointsEarned_LevelUp = 50;
    public static int ClubPointsEarned_BigWin = 100;
    public static int ClubPointsEarned_PurchaseMultiplier = 50;

    /// <summary>
    /// Adds a custom entry for displaying points collected in game
    /// </summary>
    /// <param name="contribution">Amount of club points collected</param>
    /// <param name="condition">Reason for max contribution collection</param>
    public void TraceClubPoints( int contribution, ContributionCondition condition ) {
		string typeColor = string.Empty;
		// A 100 point big win gives "[cc00ff]+ 100 BIG_WIN[-]"; conditions without a case get no
		// colour prefix but still get the closing tag.
		switch (condition) {
			case ContributionCondition.BIG_WIN :
				typeColor = "[cc00ff]";
				break;
			case ContributionCondition.BONUS_COLLECT :
				typeColor = "[ffffaa]";
				break;
			case ContributionCondition.FLUSH_OR_BETTER :
				typeColor = "[0050cc]";
				break;
			case ContributionCondition.LEVEL_UP :
				typeColor = "[5555cc]";
				break;
			case ContributionCondition.PURCHASE_PACKAGE :
				typeColor = "[00ff00]";
				break;
		}

		string logClubMessage = string.Format (
			"{0}+ {1} {2}[-]",
			typeColor,
			contribution.ToString(),
			condition.ToString()
		);
		traceClubPoints.Enqueue (logClubMessage);

		if (traceClubPoints.Count > 10) {
			traceClubPoints.Dequeue ();
		}
	}

	#endregion

	#region Lifetime

	public static bool created;

	/// <summary>
	/// The first instance survives scene loads as a root object; when created is already true, the
	/// new object is destroyed.
	/// </summary>
	private void Awake() {
		if (!created) {
			DontDestroyOnLoad(gameObject);
			transform.parent = null;
		} else {
			Destroy(gameObject);
		}
	}

	#endregion
}
