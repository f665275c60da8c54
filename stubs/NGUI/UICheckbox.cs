// Stand-in for the NGUI UI kit's UICheckbox: a toggle that a tap (the OnClick message) flips.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);

	public OnStateChange onStateChange;

	bool mChecked = false;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (onStateChange != null) onStateChange(value);
			gameObject.SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Sent by the UI on a tap.
	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}
