// Stands in for NGUI's UIAtlas: a list of named sprites (with their pixel size and trim padding), no texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "";
		public float width;
		public float height;
		// Pixels trimmed off each side of the sprite's full frame.
		public float paddingLeft;
		public float paddingRight;
		public float paddingTop;
		public float paddingBottom;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		foreach (Sprite s in spriteList)
		{
			if (s != null && s.name == name)
			{
				return s;
			}
		}
		return null;
	}

	public List<string> GetListOfSprites()
	{
		List<string> names = new List<string>();
		foreach (Sprite s in spriteList)
		{
			if (s != null)
			{
				names.Add(s.name);
			}
		}
		return names;
	}
}
