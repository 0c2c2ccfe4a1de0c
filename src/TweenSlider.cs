using UnityEngine;

/// <summary>
/// Tweens a slider's value from 'from' to 'to'.
/// </summary>
public class TweenSlider : UITweener
{
	public UISlider slider;
	public float from;
	public float to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		slider.sliderValue = Mathf.Lerp(from, to, factor);
	}

	public void DoTweenSlider(float fromValue, float toValue, float seconds)
	{
		Begin<TweenSlider>(gameObject, seconds);
		from = fromValue;
		to = toValue;
		Sample(0f, false);
	}
}
