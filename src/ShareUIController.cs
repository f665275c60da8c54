/*
 * On each checkbox change, sets every target behaviour and its first child box collider to the
 * checked state, flipped when inverse is set. Checking also unchecks the listed checkboxes. There
 * is no unlock check here.
 */
using UnityEngine;


public class ShareUIController : MonoBehaviour {

	public MonoBehaviour[] targets;
	public bool inverse = false;
	
	public UICheckbox[] buttonsToUncheck;
	
	private bool mUsingDelegates = false;
	
	/// <summary>
	/// Prefers the UICheckbox delegate when one is present; the OnActivate message is then ignored,
	/// so each change runs once.
	/// </summary>
	void Start()
	{
		UICheckbox uiCheckbox = GetComponent<UICheckbox>();
		if (uiCheckbox != null)
		{
			mUsingDelegates = true;
			uiCheckbox.onStateChange += OnActivateDelegate;
		}
	}
	
	void OnActivateDelegate(bool isActive)
	{
		foreach (MonoBehaviour mb in targets)
		{
			if (enabled && mb != null)
			{
				BoxCollider boxCol = mb.GetComponentInChildren<BoxCollider>();
				
				if(boxCol != null)
				{
					boxCol.enabled = inverse ? !isActive : isActive;
				}
				mb.enabled = inverse ? !isActive : isActive;
			}
		}
		if(isActive)
		{
			for(int i = 0; i < buttonsToUncheck.Length; i++)
			{
				buttonsToUncheck[i].isChecked = false;
			}
		}
	}
	
	void OnActivate(bool isActive)
	{
		if (!mUsingDelegates) OnActivateDelegate(isActive);
	}
}
