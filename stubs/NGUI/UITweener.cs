// Stands in for NGUI's UITweener: moves a value from 'from' to 'to' over 'duration' seconds after
// 'delay', frame by frame in Update (Time.deltaTime), eased by 'method', and switches itself off at
// the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
	}

	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;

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

		if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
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

	// Back to the start of the current direction, with the delay to wait again.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float t = Mathf.Clamp01(factor);
		OnUpdate(method == Method.EaseIn ? 1f - Mathf.Cos(t * Mathf.PI * 0.5f) : t, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Gets (or adds) the tween on go and starts a fresh forward run of the given duration.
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
		comp.enabled = true;
		return comp;
	}
}
