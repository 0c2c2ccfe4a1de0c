using System;
using UnityEngine;

/// <summary>
/// Layouts saved for several screen shapes: whenever the screen size changes it applies the
/// layout whose aspect (width / height) is closest, then raises "RaiseLayoutChanged" on its
/// GameObject so that views depending on positions (cameras, tiles) can recalculate.
/// </summary>
public class UISavedLayoutsManager : MonoBehaviour
{
	[Serializable]
	public class SavedLayout
	{
		public float aspect = 1.5f;
		public Transform[] targets = new Transform[0];
		public Vector3[] localPositions = new Vector3[0];
	}

	public SavedLayout[] layouts = new SavedLayout[0];

	static UISavedLayoutsManager instance;
	int appliedWidth;
	int appliedHeight;

	public static UISavedLayoutsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<UISavedLayoutsManager>();
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (Screen.width != appliedWidth || Screen.height != appliedHeight)
		{
			ApplyLayout();
		}
	}

	public void ApplyLayout()
	{
		appliedWidth = Screen.width;
		appliedHeight = Screen.height;
		float aspect = (float)appliedWidth / Mathf.Max(1, appliedHeight);
		SavedLayout best = null;
		foreach (SavedLayout layout in layouts)
		{
			if (best == null || Mathf.Abs(layout.aspect - aspect) < Mathf.Abs(best.aspect - aspect))
			{
				best = layout;
			}
		}
		if (best != null)
		{
			for (int i = 0; i < best.targets.Length && i < best.localPositions.Length; i++)
			{
				best.targets[i].localPosition = best.localPositions[i];
			}
			Debug.Log("UISavedLayoutsManager: layout for aspect " + best.aspect + " applied");
		}
		gameObject.DispatchEvent("RaiseLayoutChanged");
	}
}
