// Stand-in for NGUI's tweeners: TweenPosition, TweenScale and TweenAlpha. Begin adds or reuses the tweener on
// the object and moves the local position, local scale or alpha to the target over the duration (0 = at once).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	[SerializeField] float duration;
	float elapsed;

	protected abstract void Sample(float t);

	protected static T Get<T>(GameObject go) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		return tween;
	}

	protected void Restart(float seconds)
	{
		duration = seconds;
		elapsed = 0;
		if (seconds > 0)
		{
			enabled = true;
			return;
		}
		Sample(1);
		enabled = false;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Sample(Mathf.Clamp01(elapsed / duration));
		if (elapsed >= duration) enabled = false;
	}
}

public class TweenPosition : UITweener
{
	[SerializeField] Vector3 from, to;

	protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Get<TweenPosition>(go);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.Restart(duration);
		return tween;
	}
}

public class TweenScale : UITweener
{
	[SerializeField] Vector3 from, to;

	protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Get<TweenScale>(go);
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.Restart(duration);
		return tween;
	}
}

// Fades the object's widget; an object with no widget keeps its alpha on the tweener.
public class TweenAlpha : UITweener
{
	[SerializeField] float from, to, mAlpha = 1;

	float Alpha
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.alpha : mAlpha;
		}
		set
		{
			mAlpha = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.alpha = value;
		}
	}

	protected override void Sample(float t) { Alpha = Mathf.Lerp(from, to, t); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Get<TweenAlpha>(go);
		tween.from = tween.Alpha;
		tween.to = alpha;
		tween.Restart(duration);
		return tween;
	}
}
