// Stands in for the build-your-own-club tournaments; none run here. The speed-up cheat is logged.
using UnityEngine;

public class BYOCTournamentManager : MonoBehaviour
{
	public void debugSpeedUpTourneys()
	{
		Debug.Log("BYOCTournamentManager: tourneys sped up");
	}
}
