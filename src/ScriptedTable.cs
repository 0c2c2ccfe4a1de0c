using UnityEngine;

/// <summary>
/// A table of rows (columns across, then down) that ScriptedUI built in code.
/// </summary>
public class ScriptedTable
{
	private UITable table;

	public ScriptedTable(UITable table)
	{
		this.table = table;
	}

	/// <summary>
	/// A size of 0 takes the default; the margins leave that much room around the button.
	/// </summary>
	public ScriptedButton GenerateButton(string text, Color color, int width = 0, int height = 0, int marginX = 0, int marginY = 0)
	{
		ScriptedButton button = ScriptedUI.MakeButton(table.gameObject, text, color, width, height);
		if (marginX > 0 || marginY > 0)
		{
			Vector3 size = button.background.transform.localScale;
			ScriptedUI.MakeSpace(button.gameObject, size.x + 2 * marginX, size.y + 2 * marginY);
		}
		return button;
	}

	public ScriptedLabel GenerateLabel(string text, int width = 0)
	{
		return ScriptedUI.MakeLabel(table.gameObject, text, width, 0);
	}

	public ScriptedTextField GenerateTextField(string text, int width, int height)
	{
		return ScriptedUI.MakeTextField(table.gameObject, text, width, height);
	}

	public ScriptedCheckbox GenerateCheckbox(bool startsChecked)
	{
		return ScriptedUI.MakeCheckbox(table.gameObject, startsChecked);
	}

	public void GenerateSpace(int width, int height)
	{
		ScriptedUI.MakeSpace(table.gameObject, width, height);
	}
}
