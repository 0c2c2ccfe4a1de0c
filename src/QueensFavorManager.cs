using UnityEngine;

/// <summary>
/// A machine's favor meter (called House Prize on some machines): wins fill its progress toward the
/// prize and spins charge it. Instance is the meter of the machine being played, null elsewhere.
/// </summary>
public class QueensFavorManager : MonoBehaviour
{
	public bool housePrize;
	public int spinsToCharge = 100;
	public float progress;
	public int spinsCharged;

	public static QueensFavorManager Instance { get; private set; }

	public static bool IsHousePrize
	{
		get { return Instance != null && Instance.housePrize; }
	}

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void ResetFavor()
	{
		progress = 0f;
		spinsCharged = 0;
	}

	public void Gain50PercentProgress()
	{
		progress = Mathf.Min(1f, progress + 0.5f);
	}

	public void Charge75PercentSpins()
	{
		spinsCharged = Mathf.Min(spinsToCharge, spinsCharged + spinsToCharge * 3 / 4);
	}
}
