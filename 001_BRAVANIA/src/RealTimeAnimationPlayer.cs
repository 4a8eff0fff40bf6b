/*
 * Drives one Animation state by hand from unscaled time, so it keeps moving when Time.timeScale is
 * 0. PlayAnimation resets the clock and enables the state, and each Update sets normalizedTime to
 * elapsed time over clip length; for WrapMode.Once it stops once the length is reached.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class RealTimeAnimationPlayer : MonoBehaviour
{

	public string initAnimationName;
	public WrapMode mode = WrapMode.Loop;

	AnimationState _currState;
	private bool isPlaying;

	private float _accumTime;

	// Use this for initialization
	void Start ()
	{
		PlayAnimation(initAnimationName, mode);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isPlaying)
			AnimationUpdate();
	}

	void AnimationUpdate()
	{
		_accumTime += Time.unscaledDeltaTime;
		// For example, 0.5 s into a 2 s clip gives 0.25; in modes other than Once the value keeps
		// growing past 1.
		_currState.normalizedTime = _accumTime / _currState.length;
		
		if(_accumTime >= _currState.length && _currState.wrapMode == WrapMode.Once)
		{
			OnAnimationCompleted();
			_currState.enabled = false;
			isPlaying = false;
		}
	}

	public void PlayAnimation(string name, WrapMode mode)
	{
		_accumTime = 0f;

		// The Animation indexer returns null for an unknown clip name, so the name must match a
		// clip on the required Animation.
		_currState = animation[name];
		_currState.weight = 1f;
		_currState.blendMode = AnimationBlendMode.Blend;
		_currState.wrapMode = mode;
		_currState.normalizedTime = 0f;
		
		_currState.enabled = true; 

		isPlaying = true;
	}
	
	internal void OnAnimationCompleted()
	{	
		
	}
}
