/*
 * Wraps a CollapsableSection so callers can add buttons, labels, spaces, tables and grids to it.
 * Each Generate method forwards to a ScriptedUI builder with the section's contents table as
 * parent, and tables and grids come back wrapped so rows can be added inside them in turn.
 */
using UnityEngine;

/// <summary>
/// Hands out the rows of one CollapsableSection that ScriptedUI built in code.
/// </summary>
public class ScriptedCollapsibleSection
{
	public CollapsableSection CollapsableSection { get; private set; }

	public ScriptedCollapsibleSection(CollapsableSection section)
	{
		CollapsableSection = section;
	}

	/// <summary>
	/// Every row goes under the contents table's object, so the builder's relayout marks that table
	/// and each table above it, including the sections column, to reposition.
	/// </summary>
	private GameObject Contents
	{
		get { return CollapsableSection.contentsTable.gameObject; }
	}

	/// <summary>
	/// A size of 0 takes the default.
	/// </summary>
	public ScriptedButton GenerateButton(string text, Color color, float width = 0f, float height = 0f)
	{
		return ScriptedUI.MakeButton(Contents, text, color, width, height);
	}

	public void GenerateLabel(string text, int width = 0)
	{
		ScriptedUI.MakeLabel(Contents, text, width, 0);
	}

	public void GenerateSpace(float width, float height)
	{
		ScriptedUI.MakeSpace(Contents, width, height);
	}

	public ScriptedTable GenerateTable(int columns, UITable.Direction direction, int paddingX, int paddingY, bool sorted, bool hideInactive)
	{
		return new ScriptedTable(ScriptedUI.MakeTable(Contents, columns, direction, paddingX, paddingY, sorted, hideInactive));
	}

	public ScriptedGrid GenerateGrid(UIGrid.Arrangement arrangement, UIGrid.Center center, int maxPerLine, int cellWidth, int cellHeight, bool sorted = false, bool hideInactive = true)
	{
		return new ScriptedGrid(ScriptedUI.MakeGrid(Contents, arrangement, center, maxPerLine, cellWidth, cellHeight, sorted, hideInactive));
	}
}
