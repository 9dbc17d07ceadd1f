// Stand-in for NGUI's tweens: UITweener (the per-frame driver) with TweenScale and TweenAlpha.
// Prefab fields: UITweener (all): style (Once/Loop/PingPong), duration, delay, ignoreTimeScale, onFinished; TweenScale: from, to ([x,y,z]); TweenAlpha: from, to.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves tweenFactor from 0 to 1 (or back) over duration seconds while enabled, one step per
/// frame, and applies it. A Once tween switches itself off at its end and runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float duration = 1;
	public float delay;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	int direction = 1;
	bool begun;
	float startAt;

	public float tweenFactor { get => factor; set => factor = Mathf.Clamp01(value); }

	float Now => ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;

	void Update()
	{
		if (!begun) { begun = true; startAt = Now + delay; }
		if (Now < startAt) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor += direction * (duration > 0 ? dt / duration : 1);
		bool finished = false;
		if (style == Style.Loop) { if (factor > 1 || factor < 0) factor -= Mathf.Floor(factor); }
		else if (style == Style.PingPong)
		{
			if (factor > 1) { factor = 2 - factor; direction = -1; }
			else if (factor < 0) { factor = -factor; direction = 1; }
		}
		else if (factor >= 1 || factor <= 0) { factor = Mathf.Clamp01(factor); finished = true; }
		OnUpdate(factor);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>Back to the start of the current direction (0 forward, 1 in reverse), applied at once.</summary>
	public void ResetToBeginning()
	{
		begun = false;
		factor = direction < 0 ? 1 : 0;
		OnUpdate(factor);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}
	public void Play() => Play(true);
	public void PlayForward() => Play(true);
	public void PlayReverse() => Play(false);

	/// <summary>Applies the factor (0..1) to what the tween animates.</summary>
	protected abstract void OnUpdate(float factor);
}

/// <summary>Scales its transform from <c>from</c> to <c>to</c>.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}

/// <summary>Fades the widget on its object from <c>from</c> to <c>to</c>.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;
	protected override void OnUpdate(float f)
	{
		var w = GetComponent<UIWidget>();
		if (w) w.alpha = Mathf.Lerp(from, to, f);
	}
}
