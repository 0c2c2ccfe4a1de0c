using System.Collections;
using UnityEngine;

/// <summary>
/// Counts its label from startValue to targetValue over duration seconds of game time, then shows
/// the value given to SetText. A newer count stops an older one.
/// </summary>
public class ClubsCountUpLabel : MonoBehaviour
{
	public UILabel label;
	public float duration = 1f;

	private int counts;

	public decimal startValue { get; set; }

	public decimal targetValue { get; set; }

	public IEnumerator SetText(decimal value)
	{
		int count = ++counts;
		float start = Time.time;
		float t;
		while ((t = (Time.time - start) / duration) < 1f)
		{
			label.text = decimal.Truncate(startValue + (targetValue - startValue) * (decimal)t).ToString(Game.numberFormatInt);
			yield return null;
			if (count != counts)
			{
				yield break;
			}
		}
		label.text = value.ToString(Game.numberFormatInt);
	}
}
