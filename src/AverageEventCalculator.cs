using UnityEngine;

/// <summary>
/// Running average of the values it is given, saved in PlayerPrefs under its name so it carries
/// across sessions.
/// </summary>
public class AverageEventCalculator
{
	private string averageKey;
	private string countKey;

	public AverageEventCalculator(string name)
	{
		averageKey = "average_event_" + name + "_average";
		countKey = "average_event_" + name + "_count";
	}

	public float Average
	{
		get { return PlayerPrefs.GetFloat(averageKey, 0f); }
	}

	private int Count
	{
		get { return PlayerPrefs.GetInt(countKey, 0); }
	}

	public void Calculate(float value)
	{
		int count = Count + 1;
		PlayerPrefs.SetFloat(averageKey, Average + (value - Average) / count);
		PlayerPrefs.SetInt(countKey, count);
	}
}
