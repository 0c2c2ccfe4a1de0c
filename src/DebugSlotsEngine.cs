using UnityEngine;

/// <summary>
/// Debug window showing the slots engine's state; the debug panel shows it. While shown it lists
/// the machine type, bet level, play price and the spin cheats' force flags.
/// </summary>
public class DebugSlotsEngine : MonoBehaviour
{
	public UILabel label;

	void Update()
	{
		SlotsEngine engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		label.text = "machine: " + engine.machine.type
			+ "\nbet level: " + engine.machine.betLevel
			+ "\nplay price: " + engine.machine.currentPlayPrice
			+ "\nforce free spin: " + engine.debugForceFreespin
			+ "\nforce mini game: " + engine.debugForceMinigame
			+ "\nforce scatter: " + engine.debugForceScatter
			+ "\nforce jackpot: " + engine.debugForceJackpot
			+ "\nguarantee jackpot symbols: " + engine.debugGuaranteeJackpotSymbols
			+ "\nbig wins: " + engine.debugGetBigWins
			+ "\nforce rubies: " + engine.debugForceRubies
			+ "\nforce loss: " + engine.debugForceLoss
			+ "\nfixed line: " + engine.debugForceFixed;
	}
}
