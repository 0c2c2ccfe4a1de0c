using UnityEngine;

/// <summary>
/// The paylines' colours and the winning line flashing now; a change of that line is posted as
/// OnWinningLineColorChange.
/// </summary>
public class LinesManager : MonoSingleton<LinesManager>
{
	public Color[] lineColors = { Color.red, Color.green, Color.blue, Color.yellow, Color.magenta };

	int currentFlashingLine = -1;

	public int GetCurrentFlashingLine()
	{
		return currentFlashingLine;
	}

	/// <summary>
	/// Lines past the colour list reuse it from the start; no line (-1) is white.
	/// </summary>
	public Color GetLineColor(int line)
	{
		return line < 0 ? Color.white : lineColors[line % lineColors.Length];
	}

	public void FlashLine(int line)
	{
		if (line == currentFlashingLine)
		{
			return;
		}
		currentFlashingLine = line;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnWinningLineColorChange");
	}
}
