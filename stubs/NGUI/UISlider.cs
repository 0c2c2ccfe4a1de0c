// Stands in for NGUI's UISlider (horizontal): sliderValue (0..1) scales the foreground's width
// from its full size.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	// Taken from the foreground's scale on first use when left at zero.
	public Vector2 fullSize = Vector2.zero;
	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			rawValue = Mathf.Clamp01(value);
			UpdateForeground();
		}
	}

	void Start()
	{
		UpdateForeground();
	}

	void UpdateForeground()
	{
		if (foreground == null)
		{
			return;
		}
		Vector3 s = foreground.localScale;
		if (fullSize.x == 0f && fullSize.y == 0f)
		{
			fullSize = new Vector2(s.x, s.y);
		}
		foreground.localScale = new Vector3(fullSize.x * rawValue, s.y, s.z);
	}
}
