// Stands in for the build-your-own-club tournaments; none run here. The speed-up cheat is kept and logged.
using UnityEngine;

public class BYOCTournamentManager : MonoBehaviour
{
	public bool spedUp;

	public void debugSpeedUpTourneys()
	{
		spedUp = true;
		Debug.Log("BYOCTournamentManager: tourneys sped up");
	}
}
