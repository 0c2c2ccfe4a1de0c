// Stands in for NGUI's UITweener: moves a value from 'from' to 'to' over 'duration' seconds after
// 'delay', frame by frame in Update (Time.deltaTime), eased by 'method'. A Once run switches the
// tween off at its end and reports it (onFinished, callWhenFinished sent to eventReceiver).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	bool mStarted = false;
	float mDelayLeft = 0f;
	float mFactor = 0f;
	float mDirection = 1f;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	void Update()
	{
		float delta = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f)
			{
				return;
			}
			delta = -mDelayLeft;
		}

		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f)
			{
				mFactor -= Mathf.Floor(mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 2f - mFactor;
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mDirection = -mDirection;
			}
			mFactor = Mathf.Clamp01(mFactor);
		}
		else if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			// Switched off before the callbacks, so a callback may start it again.
			enabled = false;
			if (onFinished != null)
			{
				onFinished(this);
			}
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		Sample(mFactor, false);
	}

	// Runs toward 'to' (forward) or back toward 'from' from wherever the tween stands now.
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		if (!enabled)
		{
			mStarted = false;
			enabled = true;
		}
	}

	public void Toggle()
	{
		Play(mDirection < 0f || mFactor <= 0f);
	}

	// Back to the start of the current direction, with the delay to wait again.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Ease(method, Mathf.Clamp01(factor)), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	static float Ease(Method m, float t)
	{
		switch (m)
		{
		case Method.EaseIn:
			return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
		case Method.EaseOut:
			return Mathf.Sin(t * Mathf.PI * 0.5f);
		case Method.EaseInOut:
			return 0.5f - 0.5f * Mathf.Cos(t * Mathf.PI);
		case Method.BounceIn:
			return 1f - Bounce(1f - t);
		case Method.BounceOut:
			return Bounce(t);
		}
		return t;
	}

	// A ball dropped from 0 that lands on 1 and bounces three times, each bounce lower.
	static float Bounce(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f)
		{
			return k * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}

	// Gets (or adds) the tween on go and starts a fresh forward Once run of the given duration.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}
