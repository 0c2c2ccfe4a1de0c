// Stands in for NGUI's UISprite: names a sprite of its atlas; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	// Takes the sprite's own pixel size when the atlas knows it.
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sp != null && sp.width > 0f && sp.height > 0f)
		{
			transform.localScale = new Vector3(sp.width, sp.height, 1f);
		}
		base.MakePixelPerfect();
	}
}
