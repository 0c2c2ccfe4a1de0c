using System.Globalization;
using UnityEngine;

/// <summary>
/// Adds up the values of a rolling 24 hours; when that day is over its total goes into the running
/// average saved under the name (AverageEventCalculator) and a new day starts.
/// </summary>
public class DailyAverageAggregateCalculator
{
	private DailyEventComponent dailyComponent;
	private AverageEventCalculator averageCalculator;
	private string totalKey;

	public DailyAverageAggregateCalculator(string name)
	{
		dailyComponent = new DailyEventComponent(name + "_aggregate");
		averageCalculator = new AverageEventCalculator(name);
		totalKey = "daily_aggregate_total_" + name;
	}

	public void Calculate(decimal value)
	{
		decimal total = Player.GetDecimal(totalKey, 0);
		if (!dailyComponent.IsTracked())
		{
			averageCalculator.Calculate((float)total);
			dailyComponent.Reset();
			total = 0;
		}
		PlayerPrefs.SetString(totalKey, (total + value).ToString(CultureInfo.InvariantCulture));
	}
}
