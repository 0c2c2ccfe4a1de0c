/*
 * On click, sets the bet to the highest affordable level and shows the tooltip with the resulting
 * bet. It also sends one MAX_BET_HIT tracking event per component instance, with the machine, bets
 * before and after, and current credits.
 */
using System.Collections.Generic;
using UnityEngine;

[ RequireComponent( typeof( UIButton ) ) ]
public class MaxBetButton : MonoBehaviour
{


	#region Member Variables
	
	[SerializeField] MaxBetTooltip toolTip;
	[SerializeField] bool isAutoAdjust;

	/// <summary>
	/// Cleared after the first tracked click, so later clicks still change the bet but send no
	/// event.
	/// </summary>
	bool tracking = true;
	#endregion
	
	
	#region Unity Callbacks
	
	private void OnClick()
	{
		// Read before the press handler changes the bet, so the event can report both values.
		decimal initialBet = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice;
		MonoSingleton<GameControlUI>.Instance.OnHighestAffordableBetPress();
		
		if( toolTip != null )
		{
			decimal finalBet = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice;
			toolTip.Setup( finalBet );
			toolTip.SetActive( true );
		}

		if (!tracking) { return; }
		decimal currentBet = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice;
        Dictionary<string, object> data = new Dictionary<string, object> { };
        data.Add("machine", Game.levelName);
		data.Add("initial bet", initialBet );
		data.Add("final bet", currentBet );
		data.Add("current credits", App.Player.credits );
		App.Tracker.track(Events.MAX_BET_HIT, data, false );
	    tracking = false;
	}
	#endregion

    
}
