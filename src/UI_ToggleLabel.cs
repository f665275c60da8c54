/*
 * A toggle that cross-fades two labels over 0.15 s on each change. Each change is reported to
 * onStateChange and sent by SendMessage to eventReceiver, which defaults to this object, under
 * functionName. checkAnimation, if set, plays forward or in reverse.
 */
using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Double-label toggle. Cross-fades a default label with a toggled label.
/// </summary>

public class UI_ToggleLabel : MonoBehaviour
{	
	public delegate void OnStateChange (bool state);
	
	/// <summary>
	/// Points to the toggle whose change is being reported, only while its callbacks run; null at
	/// all other times.
	/// </summary>
	static public UI_ToggleLabel current;
	
	public UILabel defaultLabel;
	public UILabel toggledLabel;
	public Animation checkAnimation;
	public bool startsToggled = false;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public OnStateChange onStateChange;
	
	bool mToggled = false;
	bool mStarted = false;
	
	Transform mTrans;
	
	// ***** UI state property
	public bool isToggled
	{
		get
		{
			return mToggled;
		}
		set
		{
			Set(value);
		}
	}
	
	void Awake ()
	{
		mTrans = transform;
		
		// initialize label alpha
		if (defaultLabel != null) defaultLabel.alpha = startsToggled ? 0f : 1f;
		if (toggledLabel != null) toggledLabel.alpha = startsToggled ? 1f : 0f;
	}
	
	void Start ()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		// Sets the opposite of the start state so that Set sees a change and reports the initial
		// state. For example, startsToggled false makes mToggled true, then Set(false) fades the
		// labels and reports false.
		mToggled = !startsToggled;
		mStarted = true;
		Set(startsToggled);
	}
	
	void OnClick ()
	{
		if (enabled) isToggled = !isToggled;
	}
	
	void Set (bool state)
	{
		// Before Start, Set only stores the state in mToggled and startsToggled with no callbacks,
		// and Start applies it. After Start, setting the current value again does nothing.
		if (!mStarted)
		{
			mToggled = state;
			startsToggled = state;
		}
		else if (mToggled != state)
		{
			mToggled = state;
			
			// animate label alpha
			if (defaultLabel != null)
				TweenAlpha.Begin(defaultLabel.gameObject, 0.15f, mToggled ? 0f : 1f);
			if (toggledLabel != null)
				TweenAlpha.Begin(toggledLabel.gameObject, 0.15f, mToggled ? 1f : 0f);
			
			current = this;
			if (onStateChange != null) onStateChange(mToggled);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mToggled, SendMessageOptions.DontRequireReceiver);
			current = null;
			
			// Plays forward when toggled on and in reverse when toggled off.
			if (checkAnimation != null) ActiveAnimation.Play(checkAnimation, state ? Direction.Forward : Direction.Reverse);
		}
	}
}
