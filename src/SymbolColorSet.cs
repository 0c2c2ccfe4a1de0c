/*
 * Maps symbol names to tile colours from an inspector-set list. The first entry in array order
 * whose name matches wins, and white is returned when none match.
 */
using UnityEngine;

public class SymbolColorSet : MonoBehaviour
{
	[System.Serializable]
	public class SymbolColorSetDef
	{
		public string symbolName = string.Empty;
		public Color tileColor = Color.white;
	}
	
	public SymbolColorSetDef[] colors;
	
	public Color GetColor(string symbol)
	{
		foreach(SymbolColorSetDef setting in colors)
		{
			if (setting.symbolName == symbol)
			{
				return setting.tileColor;
			}
		}
		return Color.white;
	}
}
