using System.Collections;
using UnityEngine;

/// <summary>
/// Counts its label up (or down) from the value it shows to the value given to SetText over
/// duration seconds of game time. An inactive label shows the new value at once.
/// </summary>
public class CountUpLabel : MonoBehaviour
{
	public UILabel label;
	public float duration = 1f;
	public string format = "N0";

	private decimal shown;

	public void SetText(decimal value)
	{
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}
		StopAllCoroutines();
		if (!gameObject.activeInHierarchy || duration <= 0f)
		{
			Show(value);
			return;
		}
		StartCoroutine(CountTo(shown, value));
	}

	private IEnumerator CountTo(decimal from, decimal to)
	{
		float start = Time.time;
		float t;
		while ((t = (Time.time - start) / duration) < 1f)
		{
			Show(decimal.Truncate(from + (to - from) * (decimal)t));
			yield return null;
		}
		Show(to);
	}

	private void Show(decimal value)
	{
		shown = value;
		label.text = value.ToString(format);
	}
}
