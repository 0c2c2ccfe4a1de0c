using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A section of a generated window: a header button over a table of contents. It starts closed;
/// a tap on the header opens or closes it. Its parts are made on first use.
/// </summary>
public class CollapsableSection : MonoBehaviour
{
	[SerializeField] private NiceButton mHeader;
	[SerializeField] private UITable mContents;

	public NiceButton header
	{
		get { BuildParts(); return mHeader; }
	}

	public UITable contentsTable
	{
		get { BuildParts(); return mContents; }
	}

	public bool isOpen
	{
		get { return contentsTable.gameObject.activeSelf; }
	}

	public GameObject AddChildToContents(GameObject prefab)
	{
		GameObject child = NGUITools.AddChild(contentsTable.gameObject, prefab);
		ScriptedUI.Relayout(mContents.gameObject);
		return child;
	}

	/// <summary>
	/// Removes every row at once, so the next rows added are the only ones.
	/// </summary>
	public void ClearContent()
	{
		List<GameObject> rows = new List<GameObject>();
		foreach (Transform child in contentsTable.transform)
		{
			rows.Add(child.gameObject);
		}
		foreach (GameObject row in rows)
		{
			NGUITools.Destroy(row);
		}
		ScriptedUI.Relayout(mContents.gameObject);
	}

	private void SetOpen(bool open)
	{
		NGUITools.SetActive(contentsTable.gameObject, open);
		ScriptedUI.Relayout(gameObject);
	}

	private void OnHeaderClick(GameObject sender)
	{
		SetOpen(!isOpen);
	}

	private void BuildParts()
	{
		if (mContents != null)
		{
			return;
		}
		if (GetComponent<UITable>() == null)
		{
			gameObject.AddComponent<UITable>().columns = 1;
		}
		mHeader = ScriptedUI.MakeButton(gameObject, name, Color.white, 600f, 0f);
		mHeader.name = "Header";
		UIEventListener.Get(mHeader.gameObject).onClick += OnHeaderClick;
		mContents = ScriptedUI.MakeTable(gameObject, 1, UITable.Direction.Down, 10, 10, false, true);
		mContents.name = "Contents";
		mContents.gameObject.SetActive(false);
	}
}
