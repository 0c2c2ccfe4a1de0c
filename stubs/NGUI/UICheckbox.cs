// Stands in for NGUI 2's UICheckbox: a tap toggles isChecked; each change shows or hides the
// check sprite and calls onStateChange.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public UISprite checkSprite;
	public bool startsChecked = true;
	public OnStateChange onStateChange;

	bool mChecked = true;
	bool mStarted = false;

	// Before Awake the value only becomes the starting state; nothing is reported then.
	public bool isChecked
	{
		get { return mStarted ? mChecked : startsChecked; }
		set
		{
			if (!mStarted)
			{
				startsChecked = value;
			}
			else if (mChecked != value)
			{
				mChecked = value;
				ShowCheck();
				if (onStateChange != null)
				{
					onStateChange(value);
				}
			}
		}
	}

	void Awake()
	{
		mChecked = startsChecked;
		mStarted = true;
		ShowCheck();
	}

	void OnClick()
	{
		if (enabled)
		{
			isChecked = !isChecked;
		}
	}

	void ShowCheck()
	{
		if (checkSprite != null)
		{
			checkSprite.alpha = mChecked ? 1f : 0f;
		}
	}
}
