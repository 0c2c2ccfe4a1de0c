// Stands in for NGUI's UITable: lays out its children in 'columns' columns, each cell as large as
// the widgets of its child (plus padding on every side), rows going down.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	/// <summary>
	/// This stub has only Down, whereas NGUI's UITable.Direction also has Up; Reposition never
	/// reads direction and always lays rows downward.
	/// </summary>
	public enum Direction
	{
		Down,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	public List<Transform> children
	{
		get
		{
			List<Transform> list = new List<Transform>();
			foreach (Transform child in transform)
			{
				if (!hideInactive || child.gameObject.activeSelf)
				{
					list.Add(child);
				}
			}
			if (sorted)
			{
				list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			}
			return list;
		}
	}

	void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		List<Transform> list = children;
		int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
		int rows = (list.Count + cols - 1) / cols;
		Vector3[] mins = new Vector3[list.Count];
		Vector3[] maxs = new Vector3[list.Count];
		float[] widths = new float[cols];
		float[] heights = new float[rows];

		for (int i = 0; i < list.Count; ++i)
		{
			if (!NGUITools.WidgetBounds(transform, list[i], out mins[i], out maxs[i]))
			{
				mins[i] = list[i].localPosition;
				maxs[i] = list[i].localPosition;
			}
			widths[i % cols] = Mathf.Max(widths[i % cols], maxs[i].x - mins[i].x);
			heights[i / cols] = Mathf.Max(heights[i / cols], maxs[i].y - mins[i].y);
		}

		for (int i = 0; i < list.Count; ++i)
		{
			float x = padding.x;
			for (int c = 0; c < i % cols; ++c)
			{
				x += widths[c] + padding.x * 2f;
			}
			float y = padding.y;
			for (int r = 0; r < i / cols; ++r)
			{
				y += heights[r] + padding.y * 2f;
			}
			Vector3 lp = list[i].localPosition;
			lp.x = x + lp.x - mins[i].x;
			lp.y = lp.y - maxs[i].y - y;
			list[i].localPosition = lp;
		}
	}
}
