using UnityEngine;

/// <summary>
/// A tappable button: a background sprite, a label on top and a collider for taps. A button built
/// in code gets its parts on first use; a prefab may bring its own.
/// </summary>
public class NiceButton : MonoBehaviour
{
	public const float DEFAULT_WIDTH = 260f;
	public const float DEFAULT_HEIGHT = 80f;

	[SerializeField] private UILabel mLabel;
	[SerializeField] private UISprite mBackground;

	public UILabel label
	{
		get { BuildParts(); return mLabel; }
	}

	public UISprite background
	{
		get { BuildParts(); return mBackground; }
	}

	public void SetColor(Color color)
	{
		background.color = color;
	}

	/// <summary>
	/// A grey level from 0 (black) to 1 (white).
	/// </summary>
	public void SetColor(float grey)
	{
		SetColor(new Color(grey, grey, grey));
	}

	/// <summary>
	/// Size in pixels: the background's scale (NGUI 2 widgets) and the tap area.
	/// </summary>
	public void SetSize(float width, float height)
	{
		background.transform.localScale = new Vector3(width, height, 1f);
		GetComponent<BoxCollider>().size = new Vector3(width, height, 1f);
	}

	private void BuildParts()
	{
		if (mBackground == null)
		{
			mBackground = NGUITools.AddChild(gameObject).AddComponent<UISprite>();
			mBackground.name = "Background";
			mBackground.transform.localScale = new Vector3(DEFAULT_WIDTH, DEFAULT_HEIGHT, 1f);
		}
		if (mLabel == null)
		{
			mLabel = NGUITools.AddChild(gameObject).AddComponent<UILabel>();
			mLabel.name = "Label";
			mLabel.depth = mBackground.depth + 1;
			mLabel.color = Color.black;
		}
		if (GetComponent<BoxCollider>() == null)
		{
			gameObject.AddComponent<BoxCollider>().size = mBackground.transform.localScale;
		}
	}
}
