// Stands in for NGUI's UIGrid with the game's additions (Reposition(bool), customSortingFunction,
// Center): lays out its children in cells of cellWidth x cellHeight, maxPerLine to a line.
using System.Collections.Generic;
using UnityEngine;

public delegate int CustomUIGridSortingFunction(Transform a, Transform b);

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
	}

	// Where the block of cells sits vertically against the grid's origin.
	public enum Center
	{
		Up,
		Middle,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Center center = Center.Up;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;
	public float animationDuration = 0.2f;

	CustomUIGridSortingFunction mSorting;

	// Orders the children before layout; takes the place of 'sorted' (by name) when set.
	public CustomUIGridSortingFunction customSortingFunction
	{
		get { return mSorting; }
		set { mSorting = value; }
	}

	void Start()
	{
		Reposition(false);
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition(false);
		}
	}

	public void Reposition()
	{
		Reposition(false);
	}

	// With animate, the children glide to their cells (TweenPosition) instead of jumping.
	public void Reposition(bool animate)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (!hideInactive || child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		if (mSorting != null)
		{
			list.Sort((a, b) => mSorting(a, b));
		}
		else if (sorted)
		{
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}

		int perLine = maxPerLine > 0 ? maxPerLine : Mathf.Max(1, list.Count);
		int rows = (list.Count + perLine - 1) / perLine;
		float shiftY = center == Center.Middle ? cellHeight * (rows - 1) * 0.5f : 0f;

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = new Vector3(cellWidth * (i % perLine), shiftY - cellHeight * (i / perLine), t.localPosition.z);
			if (animate)
			{
				TweenPosition.Begin(t.gameObject, animationDuration, pos);
			}
			else
			{
				t.localPosition = pos;
			}
		}
	}
}
