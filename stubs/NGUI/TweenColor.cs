// Stands in for NGUI's TweenColor: tweens the colour of the widget on its GameObject.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = from * (1f - factor) + to * factor;
		}
	}
}
