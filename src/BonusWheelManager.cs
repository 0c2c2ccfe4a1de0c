using System;
using UnityEngine;

/// <summary>
/// The lobby's bonus wheel: a free spin comes every few hours (the next one's time is saved when a
/// spin is taken); ShowWindow opens the wheel.
/// </summary>
public class BonusWheelManager : MonoSingleton<BonusWheelManager>
{
	public const string NEXT_SPIN_KEY = "bonus_wheel_next_spin";

	public GameObject window;

	public bool FreeSpinAvailable
	{
		get
		{
			string next = PlayerPrefs.GetString(NEXT_SPIN_KEY, string.Empty);
			return next.Length == 0 || DateTimeCheat.UtcNow >= DateTime.Parse(next);
		}
	}

	public void ShowWindow(int depth)
	{
		Debug.Log("BonusWheelManager: showing the wheel at depth " + depth);
		NGUITools.SetActive(window, true);
	}
}
