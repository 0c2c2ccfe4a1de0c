using System;

/// <summary>
/// The machine featured this week; its sale runs only while a machine is featured.
/// </summary>
public class GameOfTheWeek : MonoSingletonSelfGenerating<GameOfTheWeek>
{
	public string levelName;
	public DateTime endTime;

	public bool isAvailable
	{
		get { return !string.IsNullOrEmpty(levelName) && DateTimeCheat.UtcNow < endTime; }
	}
}
