// Stand-in for the NGUI UI kit's UISlider: a 0..1 value; a change (set or dragged) sends OnSliderChange.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 0f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = value;
			if (v < 0f) v = 0f;
			if (v > 1f) v = 1f;
			if (v == mValue) return;
			mValue = v;
			gameObject.SendMessage("OnSliderChange", v, SendMessageOptions.DontRequireReceiver);
		}
	}
}
