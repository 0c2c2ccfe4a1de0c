/*
 * Decides, once a call is scheduled, which bonus-collect window to open, based on the app's
 * configured bonus-collect type. Start and SimulateStart both hand ShowLogin to the AsyncExecution
 * singleton with 1.5f. ShowLogin checks whether anything can be collected for that type and calls
 * DoShowLogin, which opens the matching window. The static force flag set by SimulateStart makes
 * the next check pass and substitutes 65 taps. ShowLogin clears the flag when it finishes. The
 * static _instance is the target of every static entry point.
 */
using System;
using UnityEngine;

public class LoginManager : MonoBehaviour
{
    private static DateTime benchmark = DateTime.UtcNow;
    /// <summary>
    /// When true, the BonusWheel branch of ShowLogin opens the wheel only if the call is forced.
    /// </summary>
    public static bool firstSession = false;
	public static LoginManager _instance;

    /// <summary>
    /// With no live instance this logs and returns before touching the force flag, so nothing is
    /// scheduled and the next real call is not forced.
    /// </summary>
    public static void SimulateStart(bool forceShow = false)
    {
		if(null == _instance)
		{
			Debug.LogWarning("CS:::null");
			return;
		}
        // Static flag, cleared once ShowLogin has run, so only the next show acts as forced.
        simulateForceShow = forceShow;
        _instance.DoAsync();
    }

	private static bool simulateForceShow = false;
	
	void Awake()
	{
		// Keeps the first registered instance, replacing it only when it is null or its GameObject
		// has been destroyed, which Unity's overloaded null comparison reports as null.
		if(null == _instance || null == _instance.gameObject)
		{
			_instance = this;
		}
	}

    void Start()
    {
        DoAsync();
    }

    private void DoAsync()
    {
        // The force flag is read when ShowLogin actually runs, not when this is scheduled.
        MonoSingletonSelfGenerating<AsyncExecution>.Instance.Async(this.ShowLogin, 1.5f);
    }

	/// <summary>
	/// Runs ShowLogin at once, without the delay used by Start and SimulateStart.
	/// </summary>
	public static void TryShowLogin()
	{
		if(_instance != null && _instance.gameObject != null)
		{
			_instance.ShowLogin();
		}
	}
	
	protected void ShowLogin()
	{
        switch (App.Configuration.appConfig.bonusCollectType)
        {
            // The taps HUD is tried before the wheel check, so collected taps are shown even when
            // the wheel is not opened.
            case ApplicationConfig.BonusCollectType.BonusWheel: TryShowTapsHud();
                if ((!firstSession && BonusWheelManager.Instance.FreeSpinAvailable) || LoginManager.simulateForceShow)
                {
                    DoShowLogin();
                }
                break;
            case ApplicationConfig.BonusCollectType.Login:
                // Any one of the four conditions is enough to open the login popup.
                if (MoreGamesBonusManager.CanCollect || BonusCollect.CanCollect() || NativeCallbacks.getTaps() > 0 || LoginManager.simulateForceShow)
                {
                    DoShowLogin();
                }
                break;
            default:
                if (NativeCallbacks.getTaps() > 0 || LoginManager.simulateForceShow)
                {
                    // A forced call shows a fixed 65 instead of the real tap count, even when
                    // there are no taps.
                    int taps = LoginManager.simulateForceShow ? 65 : NativeCallbacks.getTaps();
                    ItemsGrantedWindow.Show("YOU HAVE EARNED", taps, 0, 0, 0, 0, false, false, 90);
                    NativeCallbacks.tapsCollected = true;
                }
                if (null != MoreGamesBonusManager.Instance)
				{
				    ShowMoreGamesBonus();
				}
                break;
        }
        // Cleared after every branch, so a forced show applies to one ShowLogin call only.
        simulateForceShow = false;
	}

    /// <summary>
    /// For the Login type, this tries the taps HUD before opening the popup, while the BonusWheel
    /// type has already tried it in ShowLogin.
    /// </summary>
    protected void DoShowLogin()
    {
        switch (App.Configuration.appConfig.bonusCollectType)
        {
            case ApplicationConfig.BonusCollectType.BonusWheel: BonusWheelManager.Instance.ShowWindow(100); break;
            case ApplicationConfig.BonusCollectType.Login:
                TryShowTapsHud();
                ConnectionlessPopupManager.EnableWindow<LoginBonusPopup>(100, true);
                break;
            default:
                if (NativeCallbacks.getTaps() > 0)
                {
                    int taps = NativeCallbacks.getTaps();
                    ItemsGrantedWindow.Show("YOU HAVE EARNED", taps, 0, 0, 0, 0, false, false, 90);
                    NativeCallbacks.tapsCollected = true;
                }
                if (null != MoreGamesBonusManager.Instance)
                {
                    ShowMoreGamesBonus();
                }
                break;
        }
    }

    private void TryShowTapsHud()
    {
        if(NativeCallbacks.getTaps() > 0 || simulateForceShow)
        {
            // Shows 65 when forced, otherwise the real tap count, and marks the taps collected
            // right after.
            ConnectionlessPopupSingleton<CreditsGainedFrictionless>.Instance.Show(Localization.Localize("tap_for_chips", "TAP FOR CHIPS", false), simulateForceShow ? 65 : NativeCallbacks.getTaps(), 117);
            NativeCallbacks.tapsCollected = true;
        }
    }
    
    private void ShowMoreGamesBonus ()
    {
		MoreGamesBonusManager.Instance.ShowNetworkBonus();
	}
}
