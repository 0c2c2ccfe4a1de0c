using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A floating text HUD of named rows ("key: value", or the value alone when the key is hidden),
/// under its title. A tap on it hides it.
/// </summary>
public class ScriptedFloatingHud : MonoBehaviour
{
	public UILabel label;

	private List<string> keys = new List<string>();
	private List<string> values = new List<string>();
	private List<bool> showKeys = new List<bool>();

	public void AddInfo(string key, string value = "", bool showKey = true)
	{
		UpdateInfo(key, value, showKey);
	}

	/// <summary>
	/// Sets the row of this key, adding it at the end when there is none.
	/// </summary>
	public void UpdateInfo(string key, string value, bool showKey)
	{
		int i = keys.IndexOf(key);
		if (i < 0)
		{
			keys.Add(key);
			values.Add(value);
			showKeys.Add(showKey);
		}
		else
		{
			values[i] = value;
			showKeys[i] = showKey;
		}
		Refresh();
	}

	public void Clear()
	{
		keys.Clear();
		values.Clear();
		showKeys.Clear();
		Refresh();
	}

	private void Refresh()
	{
		string text = name;
		for (int i = 0; i < keys.Count; i++)
		{
			string row = !showKeys[i] ? values[i] : (string.IsNullOrEmpty(values[i]) ? keys[i] : keys[i] + ": " + values[i]);
			text += "\n" + row;
		}
		label.text = text;
	}

	private void OnClick()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
