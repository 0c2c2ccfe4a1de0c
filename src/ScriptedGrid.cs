using UnityEngine;

/// <summary>
/// A grid of equal cells that ScriptedUI built in code.
/// </summary>
public class ScriptedGrid
{
	private UIGrid grid;

	public ScriptedGrid(UIGrid grid)
	{
		this.grid = grid;
	}

	/// <summary>
	/// A square button of the given size, or one filling its cell when the size is 0.
	/// </summary>
	public ScriptedButton GenerateButton(string text, Color color, int size = 0)
	{
		float width = size > 0 ? size : grid.cellWidth - 10f;
		float height = size > 0 ? size : grid.cellHeight - 10f;
		return ScriptedUI.MakeButton(grid.gameObject, text, color, width, height);
	}

	/// <summary>
	/// A size of 0 fills the cell.
	/// </summary>
	public ScriptedLabel GenerateLabel(string text, int width, int height)
	{
		return ScriptedUI.MakeLabel(grid.gameObject, text, width > 0 ? width : grid.cellWidth, height > 0 ? height : grid.cellHeight);
	}
}
