/*
 * Runs the clubs screen. On enable it either opens a club queued by LoadExternalClub or syncs the
 * user's own club through ClubManager. While a request is pending it shows a loading overlay and
 * waits for an "OnClubSyncResponse" notification, or for an 8-second timeout that calls the same
 * handler. isVisitingClub is set before each request and decides whether the response shows the
 * visited club or the user's club. Failures and an unreachable network open a no-connection popup,
 * whose events either retry ShowUserClub or load the main menu. Collecting a reward calls the
 * matching ClubManager method and then recomputes which reward plate is visible.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIClub: MonoSingleton<UIClub>
{
    [SerializeField]
    [Header("Club Buttons")]
    private GameObject[] clubRankButtons;
    [SerializeField]
    private UILabel[] clubRankNumberLabels;
    [SerializeField]
    private GameObject clubNoChallengeGroup;
    [SerializeField]
    private GameObject clubChallengeGroup;
    [SerializeField]
    private ChallengeStatus clubChallengeStatus;
    [SerializeField]
    private GameObject backButton;
    [SerializeField]
    private GameObject spinnyLoadyScreen;
    [Header("Reward Plates")]
    [SerializeField]
    private GameObject rewardGroup;
    [SerializeField]
    private WelcomeBonusPlate welcomeBonusPlate;
    [SerializeField]
    private ClubBonusPlate clubReward;
    [SerializeField]
    private MilestonePlate milestonePlateGO;
    [SerializeField]
    private ClubsChallengeStatusPlate clubsChallengeStatusPlate;
    [SerializeField]
    [Header("Clubs Scene Elements")]
    private JoinClub joinClub;
    [SerializeField]
    private UIClubsBoard membersClubBoard;
    [SerializeField]
    private GameObject clubMain;
    [SerializeField]
    private GameObject clubsRanking;
    [SerializeField]
    private GameObject currencyPlayerStats;
    public UILabel clubNameLabel;
    public ClubsCountUpLabel xpLabel;
    public UILabel milestoneLevel;
    public UILabel xpStartRangeLabel;
    public UILabel xpEndRangeLabel;
    public TweenSlider xpSlider;

    /// <summary>
    /// Holds either the user's club info or the visited club info. When it is null, UpdateInfo
    /// returns early and leaves the display unchanged.
    /// </summary>
    public ClubInfo currentClubInfo
    {
        get;
        private set;
    }
    ClubManager clubManager;

    /// <summary>
    /// Set before each request so that OnClubSyncResponse knows whether to read visitedClubInfo or
    /// userClubInfo.
    /// </summary>
    private bool isVisitingClub = false;
    private const string clubNameKey = "MyClubName";
    private int rank = 0;
    /// <summary>
    /// Score from the previous display, used as the start value of the count-up animation; the
    /// first display after load counts up from 0.
    /// </summary>
    private decimal oldXp = 0;
    private int level = 0;
    private int members = 0;
    private int id = 11632;
    private UIAtlas avatarAtlas;
    /// <summary>
    /// Static, so a club id queued before this screen exists survives until the next ShowUserClub,
    /// which uses it once and clears it.
    /// </summary>
    private static string loadClubId = null;

    public static void LoadExternalClub(string publicId)
    {
        loadClubId = publicId;
    }

    void Awake()
    {
        for(int i = 0; i < clubRankButtons.Length; i++)
        {
            UIEventListener.Get(clubRankButtons[i]).onClick += ShowClubsRanking;
        }

        // The observed notification names match this class's handler methods OnClubSyncResponse
        // and OnNoConnectionPopupEvent.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnClubSyncResponse");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnNoConnectionPopupEvent");
        clubManager = MonoSingletonSelfGenerating<ClubManager>.Instance;
    }

    void OnEnable()
    {
        ShowUserClub();
    }

    IEnumerator TimeOutAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Debug.LogWarning("Clubs didn't sync after waiting " + seconds + " seconds.");
        // Calls the handler with no notification, so success stays false and the failure popup
        // opens with no message.
        OnClubSyncResponse();
    }

    public void ShowUserClub()
    {
        if (string.IsNullOrEmpty(loadClubId) == false)
        {
            ShowClub(loadClubId);
            // Cleared after use so the next enable shows the user's own club again.
            loadClubId = null;
            return;
        }

        if (!CheckReachability())
        {
            return;
        }

        isVisitingClub = false;
        clubManager.sync(false);

        // The overlay and the timeout start only when the last sync has not already succeeded.
        if (!clubManager.responseSuccessSync)
        {
            NGUITools.SetActive(spinnyLoadyScreen, true);
            StartCoroutine(TimeOutAfterSeconds(8f));
        }
    }

    public void ShowClub(string publicId)
    {
        // Switches back from the ranking view before any club is loaded.
        ShowClubInfo();
        if (publicId != ClubManager.userClubInfo.publicId)
        {
            if (!CheckReachability())
            {
                return;
            }
            
            // Visiting another club needs a server request; the own-club branch below can display
            // cached info at once.
            isVisitingClub = true;
            clubManager.GetClubInformation(publicId);
            NGUITools.SetActive(spinnyLoadyScreen, true);
             
            StartCoroutine(TimeOutAfterSeconds(8f));
        }
        else
        {
            isVisitingClub = false;
            currentClubInfo = ClubManager.userClubInfo;
            UpdateInfo();
        }
    }

    public void JoinClub()
    {
        if (!CheckReachability())
        {
            return;
        }
        // Joining always targets the last visited club, so nothing happens if no club has been
        // fetched or it has no public id.
        if (ClubManager.visitedClubInfo == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(ClubManager.visitedClubInfo.publicId))
        {
            return;
        }
        isVisitingClub = false;
        clubManager.JoinClub(ClubManager.visitedClubInfo.publicId);
        NGUITools.SetActive(spinnyLoadyScreen, true);
        
        StartCoroutine(TimeOutAfterSeconds(8f));
    }

    public void OnClubSyncResponse(Notification notification = null)
    {
        bool success = false;
        string error = null;
        string message = null;
        // success is read only when the notification carries a "success" key; timeouts and
        // malformed data count as failure.
        if (notification != null && notification.data != null && notification.data.Contains("success"))
        {
            success = (bool)notification.data["success"];
            error = notification.data.ContainsKey("error") ? notification.data["error"].ToString() : null;
        }

        // Stops the pending timeout, and also any other coroutine running on this component. The
        // XP count-up runs on xpLabel, so it is not stopped.
        StopAllCoroutines();
        NGUITools.SetActive(spinnyLoadyScreen, false);

        if (success)
        {
            if (isVisitingClub)
            {
                currentClubInfo = ClubManager.visitedClubInfo;
            }
            else
            {
                currentClubInfo = ClubManager.userClubInfo;
            }
            UpdateInfo();
        }
        else
        {
            // Only the exact error text "Club is full" gets a localized message; any other error
            // opens the popup with a null message.
            if (!string.IsNullOrEmpty(error) && error.Equals("Club is full"))
            {
                message = Localization.Localize("club_is_full", "Club is Full", false);
            }
            ShowFailure(message);
        }
    }

    void OnDisable()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    bool CheckReachability()
    {
        // Fails if the device has no network, no API requester exists, or the requester reports
        // itself unreachable; any of these also opens the failure popup.
        if (Application.internetReachability == NetworkReachability.NotReachable || App.ApiRequester == null || !App.ApiRequester.Reachable())
        {
            ShowFailure();
            return false;
        }
        return true;
    }

    private void ShowFailure(string message = null)
    {
        NoConnectionPopup.ShowPopup("ClubsScene", message);
    }

    public void OnNoConnectionPopupEvent(Notification n)
    {
        // Popup events carry an origin, and events from other scenes are ignored.
        if (!n.data["origin"].ToString().Equals("ClubsScene"))
        {
            return;
        }

        int popupEvent = (int)n.data["event"];

        // Event 1 retries the sync after 0.2 seconds, using Invoke by method name. Event 0 unloads
        // assets and returns to the main menu. Any other value is ignored.
        if (popupEvent == 1)
        {
            Invoke("ShowUserClub", 0.2f);
        }
        else if (popupEvent == 0)
        {
            Resources.UnloadUnusedAssets();
            // The scene name is built from the configured gamePathName with "_MainMenu" appended.
            SLCWrapper.LoadLevel(App.Configuration.appConfig.gamePathName + "_MainMenu");
        }
    }

    IEnumerator ShowBackButton()
    {
        yield return new WaitForSeconds(1f);
        NGUITools.SetActive(backButton, true);
    }

    void UpdateInfo()
    {
        if (currentClubInfo == null)
        {
            return;
        }
        MonoSingleton<NavigationTracker>.Instance.AddScreen(ScreenType.ClubScene, currentClubInfo.publicId, ProfileTab.Profile);
        clubNameLabel.text = currentClubInfo.name;
        milestoneLevel.text = clubManager.getMilestoneFromClubsScore(currentClubInfo.score).ToString();

        xpLabel.startValue = oldXp;
        xpLabel.targetValue = currentClubInfo.score;
        // The coroutine is started on xpLabel itself, so it keeps running regardless of this
        // component's coroutines.
        xpLabel.StartCoroutine(xpLabel.SetText(currentClubInfo.score));

        oldXp = currentClubInfo.score;

        decimal progress = currentClubInfo.score;
        // Fraction of the way from the last milestone threshold to the next one. For example,
        // score 1500 with thresholds 1000 and 2000 gives (1500-1000)/(2000-1000) = 0.5.
        float sliderWidthPercentage = (float)(progress - clubManager.lastThreshold(progress)) / (float)(clubManager.nextThreshold(progress) - clubManager.lastThreshold(progress));
        xpSlider.DoTweenSlider(0f, sliderWidthPercentage, 1f);
        xpStartRangeLabel.text = kFormat((int)clubManager.lastThreshold(progress));
        xpEndRangeLabel.text = kFormat((int)clubManager.nextThreshold(progress));

        for (int i = 0; i < clubRankNumberLabels.Length; i ++)
        {
            clubRankNumberLabels[i].text = Ordinal.GetOrdinalFormat(currentClubInfo.rank);
        }

        membersClubBoard.RefreshDisplay();

        SetClubChallengeButtons();

        // Reward plates appear only for the user's own club; the join panel appears only for other
        // clubs.
        NGUITools.SetActive(rewardGroup, currentClubInfo.isUserClub);            
        
        NGUITools.SetActive(joinClub.gameObject, !currentClubInfo.isUserClub);
        
        if (currentClubInfo.isUserClub)
        {
            SetBonus();
        } else
        {
            joinClub.SetupClubDetails();
        }
    }

    void SetBonus()
    {
        // Clearing first keeps repeated UpdateInfo calls from stacking duplicate rewards.
        clubReward.ClearRewards();
        // previous claimable milestone bonus
        if (clubManager.availablePrevClubMilestoneBonus > 0)
        {
            var fromValue = clubManager.getMilestoneFromClubsScore(clubManager.prev_collected_milestone);
            var toValue = clubManager.getMilestoneFromClubsScore(clubManager.prev_total_milestone);
            // The upper bound is exclusive. Milestones 3 to 5 add one reward each for milestones 3
            // and 4.
            for (var i = fromValue; i < toValue; i++)
            {
                var reward = clubManager.getRewardForMilestone(i);
                clubReward.AddReward(ClubRewardType.YESTERDAY_MILESTONE, reward, i);
            }
        }

        // MVP club bonus
        if (clubManager.availableClubMvpBonus > 0)
        {
            // For the MVP reward, the third argument is the member's previous rank rather than a
            // milestone.
            clubReward.AddReward(ClubRewardType.MVP, clubManager.availableClubMvpBonus, ClubManager.userClubInfo.userMemberInfo.prevRank);
        }

        // club rank bonus
        if (clubManager.availableClubRankBonus > 0)
        {
            clubReward.AddReward(ClubRewardType.TOP_CLUB_RANK, clubManager.availableClubRankBonus, clubManager.clubPrevLeaderboardRank);
        }

        // claimable milestone bonus
        if (clubManager.availableClubMilestoneBonus > 0)
        {
            var fromValue = clubManager.getMilestoneFromClubsScore(clubManager.curr_collected_milestone);
            var toValue = clubManager.getMilestoneFromClubsScore(clubManager.curr_total_milestone);
            for (var i = fromValue; i < toValue; i++)
            {
                var reward = clubManager.getRewardForMilestone(i);
                clubReward.AddReward(ClubRewardType.MILESTONE, reward, i);
            }
        }

        UpdateRewardsPlates();
    }

    public void HandleClubBonusCollect(ClubRewardType rewardType, int milestoneLevel = -1)
    {
        NGUITools.SetActive(currencyPlayerStats, true);
        // Reward types not listed here only refresh the plates.
        switch (rewardType)
        {
            case ClubRewardType.WELCOME: clubManager.ClubsWelcomeBonusCollect(); break;
            case ClubRewardType.YESTERDAY_MILESTONE: clubManager.collectYesterdayClubMilestoneBonus(milestoneLevel); break;
            case ClubRewardType.TOP_CLUB_RANK: clubManager.collectClubRankBonus(); break;
            case ClubRewardType.MILESTONE: clubManager.collectClubMilestoneBonus(milestoneLevel); break;
            case ClubRewardType.MVP: clubManager.collectClubMvpBonus(); break;
        }
        UpdateRewardsPlates();
    }

    public void HandleChallengerResultDone(bool win, decimal amount)
    {
        if(win)
        {
            NGUITools.SetActive(currencyPlayerStats, true);
            App.Player.AddCredits(amount);
        }
        // Saved whether the challenge was won or lost; credits are added only on a win.
        MonoSingletonSelfGenerating<ChallengeManager>.Instance.SaveChallengeRewardCollected();
        UpdateRewardsPlates();         
    }

    void UpdateRewardsPlates()
    {
        // default all plates to false 
        NGUITools.SetActive(clubReward.gameObject, false);
        NGUITools.SetActive(milestonePlateGO.gameObject, false);
        NGUITools.SetActive(welcomeBonusPlate.gameObject, false);
        NGUITools.SetActive(clubsChallengeStatusPlate.gameObject, false);

        // if user IS club noob 
        if (ClubManager.UserIsClubsNoob == true)
        {
            NGUITools.SetActive(welcomeBonusPlate.gameObject, true);
        }
        else
        {
            // if the user has not collected challenger rewards
            if(!MonoSingletonSelfGenerating<ChallengeManager>.Instance.getChallengerRewardCollected())
            {
                NGUITools.SetActive(clubsChallengeStatusPlate.gameObject, true);
            }
            else if (clubReward.pendingRewards > 0)
            {
                // SetInfo runs before the plate becomes visible, so it shows the rewards that
                // SetBonus added.
                clubReward.SetInfo();
                NGUITools.SetActive(clubReward.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(milestonePlateGO.gameObject, true);
            }            
        }
    }

    public void ShowClubsRanking(GameObject sender = null)
    {
        if (!CheckReachability())
        {
            return;
        }

        NGUITools.SetActive(clubMain, false);
        NGUITools.SetActive(membersClubBoard.gameObject, false);
        // The ranking view replaces the main club panel and the members board. ShowClubInfo
        // reverses these three toggles.
        NGUITools.SetActive(clubsRanking, true);
    }

    public void ShowClubInfo(GameObject sender = null)
    {
        NGUITools.SetActive(clubMain, true);
        NGUITools.SetActive(membersClubBoard.gameObject, true);
        NGUITools.SetActive(clubsRanking, false);
    }

    private string CustomFormatClubName(string clubName)
    {
        int index = clubName.IndexOf(" ");
        if (index < 0)
        {
            return clubName;
        }
        
        return clubName.Substring(0, index) + "\n" + clubName.Substring(index + 1);
    }

    private string kFormat(int amount)
    {
        // Integer division truncates: 12345 becomes "12K", 10999 becomes "10K", and 9999 stays
        // "9999".
        if (amount >= 10000) 
        {
            return (amount / 1000).ToString() + 'K';
        }
        return amount.ToString();
    }

    private void UpdatePlayerStats()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    private void HideCurrencyStats()
    {
        NGUITools.SetActive(currencyPlayerStats, false);
    }

    private void SetClubChallengeButtons()
    {
        var currentChallenge = MonoSingletonSelfGenerating<ChallengeManager>.Instance.GetCurrentChallenge();
        if (currentChallenge != null)
        {
            NGUITools.SetActive(clubNoChallengeGroup, false);
            // The status shows winning only when the club's score is strictly greater; a tie
            // counts as not winning.
            clubChallengeStatus.ChangeStatusUI(currentChallenge.clubScore > currentChallenge.oppoClubScore);
            NGUITools.SetActive(clubChallengeGroup, true);
        }
        else
        {
            NGUITools.SetActive(clubNoChallengeGroup, true);
            NGUITools.SetActive(clubChallengeGroup, false);
        }
    }
}
