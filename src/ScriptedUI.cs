using UnityEngine;

/// <summary>
/// Base of a user interface generated in code: a column of collapsible sections (each a header
/// button over a table of rows) and floating HUDs. The static Make* builders make the rows that
/// the sections, tables and grids hand out.
/// </summary>
public class ScriptedUI : MonoBehaviour
{
	[SerializeField] private UITable sectionsTable;

	/// <summary>
	/// The column of sections; hiding it hides the whole generated window.
	/// </summary>
	public UITable SectionsTable
	{
		get
		{
			if (sectionsTable == null)
			{
				sectionsTable = MakeTable(gameObject, 1, UITable.Direction.Down, 10, 10, false, true);
				sectionsTable.name = "Sections";
				sectionsTable.gameObject.AddComponent<UIDraggablePanel>().scale = new Vector3(0f, 1f, 0f);
			}
			return sectionsTable;
		}
	}

	public ScriptedCollapsibleSection GenerateCollapsibleSection(Color color, string title)
	{
		GameObject go = NGUITools.AddChild(SectionsTable.gameObject);
		go.name = title;
		CollapsableSection section = go.AddComponent<CollapsableSection>();
		section.header.label.text = title;
		section.header.SetColor(color);
		SectionsTable.repositionNow = true;
		return new ScriptedCollapsibleSection(section);
	}

	/// <summary>
	/// A HUD under parent (the scene root when null), hidden until it is shown.
	/// </summary>
	public ScriptedFloatingHud GenerateScriptedFloatingHud(string title, Transform parent)
	{
		GameObject go = parent != null ? NGUITools.AddChild(parent.gameObject) : new GameObject();
		go.name = title;
		go.SetActive(false);
		ScriptedFloatingHud hud = go.AddComponent<ScriptedFloatingHud>();
		hud.label = NGUITools.AddChild(go).AddComponent<UILabel>();
		hud.label.text = title;
		go.AddComponent<BoxCollider>();
		return hud;
	}

	/// <summary>
	/// Puts the window back where it started after it was dragged.
	/// </summary>
	public void ResetWindowPosition()
	{
		SectionsTable.transform.localPosition = Vector3.zero;
	}

	// ---- builders: each adds one row under parent and asks parent's layout to run again ----

	internal static ScriptedButton MakeButton(GameObject parent, string text, Color color, float width, float height)
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = text;
		ScriptedButton button = go.AddComponent<ScriptedButton>();
		button.label.text = text;
		button.SetColor(color);
		button.SetSize(width > 0f ? width : NiceButton.DEFAULT_WIDTH, height > 0f ? height : NiceButton.DEFAULT_HEIGHT);
		go.AddComponent<UIDragPanelContents>();
		Relayout(parent);
		return button;
	}

	internal static ScriptedLabel MakeLabel(GameObject parent, string text, float width, float height)
	{
		UILabel label = NGUITools.AddChild(parent).AddComponent<UILabel>();
		label.name = "Text";
		label.text = text;
		label.transform.localScale = new Vector3(width > 0f ? width : 300f, height > 0f ? height : 40f, 1f);
		Relayout(parent);
		return new ScriptedLabel(label);
	}

	internal static ScriptedTextField MakeTextField(GameObject parent, string text, float width, float height)
	{
		ScriptedLabel line = MakeLabel(parent, text, width > 0f ? width : 500f, height);
		line.Label.name = "TextField";
		line.Label.gameObject.AddComponent<BoxCollider>();
		return new ScriptedTextField(line.Label);
	}

	internal static void MakeSpace(GameObject parent, float width, float height)
	{
		UIWidget space = NGUITools.AddChild(parent).AddComponent<UIWidget>();
		space.name = "Space";
		space.alpha = 0f;
		space.transform.localScale = new Vector3(width, height, 1f);
		Relayout(parent);
	}

	internal static ScriptedCheckbox MakeCheckbox(GameObject parent, bool startsChecked)
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = "Checkbox";
		ScriptedCheckbox checkbox = go.AddComponent<ScriptedCheckbox>();
		checkbox.Build(startsChecked);
		go.AddComponent<UIDragPanelContents>();
		Relayout(parent);
		return checkbox;
	}

	internal static UITable MakeTable(GameObject parent, int columns, UITable.Direction direction, int paddingX, int paddingY, bool sorted, bool hideInactive)
	{
		UITable table = NGUITools.AddChild(parent).AddComponent<UITable>();
		table.name = "Table";
		table.columns = columns;
		table.direction = direction;
		table.padding = new Vector2(paddingX, paddingY);
		table.sorted = sorted;
		table.hideInactive = hideInactive;
		Relayout(parent);
		return table;
	}

	internal static UIGrid MakeGrid(GameObject parent, UIGrid.Arrangement arrangement, UIGrid.Center center, int maxPerLine, int cellWidth, int cellHeight, bool sorted, bool hideInactive)
	{
		UIGrid grid = NGUITools.AddChild(parent).AddComponent<UIGrid>();
		grid.name = "Grid";
		grid.arrangement = arrangement;
		grid.center = center;
		grid.maxPerLine = maxPerLine;
		grid.cellWidth = cellWidth;
		grid.cellHeight = cellHeight;
		grid.sorted = sorted;
		grid.hideInactive = hideInactive;
		Relayout(parent);
		return grid;
	}

	/// <summary>
	/// Asks the table or grid on go, and every table above it, to lay out again.
	/// </summary>
	internal static void Relayout(GameObject go)
	{
		UIGrid grid = go.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.repositionNow = true;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UITable table = t.GetComponent<UITable>();
			if (table != null)
			{
				table.repositionNow = true;
			}
		}
	}
}
