using UnityEngine;

/// <summary>
/// Keeps a child sprite's full frame centred on this transform: an atlas sprite trimmed unevenly
/// (its padding) is moved by half the difference after it changes.
/// </summary>
public class CenterOnChildSpritePadding : MonoBehaviour
{
	public UISprite sprite;

	public void Reposition()
	{
		UIAtlas.Sprite sp = sprite.atlas != null ? sprite.atlas.GetSprite(sprite.spriteName) : null;
		Vector3 p = sprite.transform.localPosition;
		sprite.transform.localPosition = sp == null ? new Vector3(0f, 0f, p.z) :
			new Vector3((sp.paddingLeft - sp.paddingRight) * 0.5f, (sp.paddingBottom - sp.paddingTop) * 0.5f, p.z);
	}
}
