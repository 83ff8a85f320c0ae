/*
 * Stand-in for the Daikon Forge GUI library, written from the game's callers: the tweens. A named
 * tween sets its target member (a field or property of a component) each frame to its subclass's
 * evaluate of the start and end values at elapsed time over length, and ends on the end value.
 * dfAnimatedFloat is a float that moves from start to end over its length from when it was made.
 */
using UnityEngine;

public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
	public string tweenName = "";
	public dfComponentMemberInfo Target;
	public T StartValue, EndValue;
	public float Length = 1;
	float elapsed;
	bool playing;

	public override string TweenName
	{
		get { return tweenName; }
		set { tweenName = value; }
	}

	public override bool IsPlaying
	{
		get { return playing; }
	}

	public override void Play()
	{
		elapsed = 0;
		playing = true;
		Apply(StartValue);
	}

	public override void Stop()
	{
		playing = false;
	}

	public override void Reset()
	{
		Stop();
		elapsed = 0;
		Apply(StartValue);
	}

	void Update()
	{
		if (!playing)
			return;
		elapsed += Time.deltaTime;
		float time = Length > 0 ? Mathf.Min(1, elapsed / Length) : 1;
		Apply(evaluate(StartValue, EndValue, time));
		if (time >= 1)
			playing = false;
	}

	void Apply(T value)
	{
		if (Target == null || Target.Component == null)
			return;
		var type = Target.Component.GetType();
		var property = type.GetProperty(Target.MemberName);
		if (property != null)
			property.SetValue(Target.Component, value, null);
		else
			type.GetField(Target.MemberName).SetValue(Target.Component, value);
	}

	public abstract T offset(T lhs, T rhs);

	public abstract T evaluate(T startValue, T endValue, float time);

	protected static float Lerp(float startValue, float endValue, float time)
	{
		return startValue + (endValue - startValue) * time;
	}
}

public class dfTweenFloat : dfTweenComponent<float>
{
	public override float offset(float lhs, float rhs)
	{
		return lhs + rhs;
	}

	public override float evaluate(float startValue, float endValue, float time)
	{
		return Lerp(startValue, endValue, time);
	}
}

public class dfAnimatedFloat
{
	float start, end, length, startTime;

	public dfAnimatedFloat(float start, float end, float length)
	{
		this.start = start;
		this.end = end;
		this.length = length;
		startTime = Time.realtimeSinceStartup;
	}

	public static implicit operator float(dfAnimatedFloat value)
	{
		float time = value.length > 0 ? Mathf.Clamp01((Time.realtimeSinceStartup - value.startTime) / value.length) : 1;
		return value.start + (value.end - value.start) * time;
	}
}
