using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens the UIProgressBar on the same object from its start value to "to", filling the whole
/// bar numLoop times on the way (an experience bar through level ups). Each time the bar wraps the
/// loop-changed delegates are called; the label, if set, shows the value in percent.
/// </summary>
public class TweenProgressBar : UITweener
{
	public float from = 0f;
	public float to = 1f;
	public int numLoop = 0;
	public UILabel label;

	private UIProgressBar mBar;
	private int mLoop;
	private List<UIEventListener.VoidDelegate> mOnLoopChanged = new List<UIEventListener.VoidDelegate>();

	public float value
	{
		get
		{
			if (mBar == null)
			{
				mBar = GetComponent<UIProgressBar>();
			}
			return mBar.value;
		}
		set
		{
			if (mBar == null)
			{
				mBar = GetComponent<UIProgressBar>();
			}
			mBar.value = value;
			if (label != null)
			{
				label.text = string.Format("{0}%", Mathf.RoundToInt(value * 100f));
			}
		}
	}

	public void SetStartToCurrentValue()
	{
		from = value;
	}

	public void AddOnLoopChanged(UIEventListener.VoidDelegate del)
	{
		mOnLoopChanged.Add(del);
	}

	// The way is numLoop whole bars plus to - from; e.g. from 0.5, to 0.25 with one loop runs 0.5 to 1,
	// wraps once and runs 0 to 0.25.
	protected override void OnUpdate(float factor, bool isFinished)
	{
		float pos = from + (numLoop + to - from) * factor;
		int loop = Mathf.Min(numLoop, Mathf.FloorToInt(pos));
		if (factor <= 0f)
		{
			mLoop = 0;
		}
		while (mLoop < loop)
		{
			++mLoop;
			foreach (UIEventListener.VoidDelegate del in mOnLoopChanged)
			{
				del(gameObject);
			}
		}
		value = isFinished ? to : pos - loop;
	}
}
