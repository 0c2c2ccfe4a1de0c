using UnityEngine;

/// <summary>
/// Whether the club leads today's challenge: shows the winning or the losing group.
/// </summary>
public class ChallengeStatus : MonoBehaviour
{
	public GameObject winningGroup;
	public GameObject losingGroup;

	public void ChangeStatusUI(bool winning)
	{
		NGUITools.SetActive(winningGroup, winning);
		NGUITools.SetActive(losingGroup, !winning);
	}
}
