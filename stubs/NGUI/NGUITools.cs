// Stands in for NGUI's NGUITools: activation, child creation, destruction and lookups used by the
// scripts, plus the widget bounds the layout pieces (UITable, UIDraggablePanel) measure with.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (go == null || parent == null)
		{
			return;
		}
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// A GameObject leaves its parent at once, so layouts run this frame no longer count it.
	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam != null && (cam.cullingMask & mask) != 0)
			{
				return cam;
			}
		}
		return null;
	}

	// Rectangle (min, max) covered by the active widgets under content, in relativeTo's local space.
	// A widget is centred on its position and its size is its scale (NGUI 2).
	internal static bool WidgetBounds(Transform relativeTo, Transform content, out Vector3 min, out Vector3 max)
	{
		min = Vector3.zero;
		max = Vector3.zero;
		bool found = false;
		foreach (UIWidget w in content.gameObject.GetComponentsInChildren<UIWidget>(false))
		{
			for (int corner = 0; corner < 2; ++corner)
			{
				float c = corner == 0 ? -0.5f : 0.5f;
				Vector3 p = new Vector3(c, c, 0f);
				for (Transform t = w.transform; t != null && t != relativeTo; t = t.parent)
				{
					Vector3 s = t.localScale;
					Vector3 lp = t.localPosition;
					p = new Vector3(p.x * s.x + lp.x, p.y * s.y + lp.y, p.z * s.z + lp.z);
				}
				if (!found)
				{
					min = p;
					max = p;
					found = true;
				}
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return found;
	}
}
