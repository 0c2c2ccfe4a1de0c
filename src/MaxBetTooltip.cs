using UnityEngine;

/// <summary>
/// Shows the bet the max bet button picked, for showTime seconds.
/// </summary>
public class MaxBetTooltip : MonoBehaviour
{
	public UILabel betLabel;
	public float showTime = 2f;

	public void Setup(decimal bet)
	{
		betLabel.text = bet.ToString(Game.numberFormatInt);
	}

	public void SetActive(bool state)
	{
		NGUITools.SetActive(gameObject, state);
		CancelInvoke("Hide");
		if (state)
		{
			Invoke("Hide", showTime);
		}
	}

	void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
