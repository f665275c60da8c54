// Stand-in for the NGUI UI kit's TweenAlpha: fades the widget on its object over game time.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	UIWidget mWidget;
	float mFrom;
	float mTo;
	float mDuration;
	float mElapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();

		tween.mWidget = go.GetComponent<UIWidget>();
		tween.mFrom = (tween.mWidget != null) ? tween.mWidget.alpha : alpha;
		tween.mTo = alpha;
		tween.mDuration = duration;
		tween.mElapsed = 0f;

		if (duration <= 0f)
		{
			if (tween.mWidget != null) tween.mWidget.alpha = alpha;
			tween.enabled = false;
		}
		else
		{
			tween.enabled = true;
		}
		return tween;
	}

	void Update()
	{
		// This stub advances by game time, so a time scale of zero stalls the fade. NGUI's
		// tweeners ignore the time scale by default.
		mElapsed += Time.deltaTime;
		float t = (mDuration > 0f) ? mElapsed / mDuration : 1f;
		if (t >= 1f)
		{
			t = 1f;
			enabled = false;
		}
		if (mWidget != null) mWidget.alpha = Mathf.Lerp(mFrom, mTo, t);
	}
}
