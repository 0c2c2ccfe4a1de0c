using UnityEngine;

/// <summary>
/// Debug window showing the last spin's figures and the machine's breakdown of it; the debug panel
/// shows it.
/// </summary>
public class DebugLastHit : MonoBehaviour
{
	public UILabel label;

	void Update()
	{
		SlotsEngine engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		label.text = "start balance: " + engine.debugStartBalance
			+ "\nspin cost: " + engine.debugSpinCost
			+ "\nbet level: " + engine.debugBetLevel
			+ "\ntotal payout: " + engine.debugTotalPayout
			+ "\nend balance: " + engine.debugEndBalance
			+ "\n" + engine.machine.debugBreakdown;
	}
}
