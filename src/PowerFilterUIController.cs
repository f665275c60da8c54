/*
 * Handles a checkbox toggle. Checking it unchecks the listed checkboxes and shows
 * powerFilterUIRoot only while photo filters are locked. Then, if filters are unlocked or the app
 * runs in the editor, it sets each target and its first child box collider to the checked state,
 * flipped when inverse is set. Unchecking disables every target and collider, regardless of
 * inverse.
 */
using UnityEngine;


public class PowerFilterUIController : MonoBehaviour {

	public MonoBehaviour[] targets;
	public bool inverse = false;
	
	public UICheckbox[] buttonsToUncheck;
	
	public GameObject powerFilterUIRoot;
	
	private bool mUsingDelegates = false;
	
	/// <summary>
	/// When a UICheckbox is on this object, its delegate drives the handler and the OnActivate
	/// message is ignored, so each change is handled once.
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
		Debug.Log("Photo filters unlocked: " + Unlocks.PhotoFilters);
		if(isActive)
		{
			for(int i = 0; i < buttonsToUncheck.Length; i++)
			{
				buttonsToUncheck[i].isChecked = false;
			}
			powerFilterUIRoot.SetActive(!Unlocks.PhotoFilters);
		
			if(Unlocks.PhotoFilters || Application.isEditor)
			{
				foreach (MonoBehaviour mb in targets)
				{
					if (enabled && mb != null)
					{
						BoxCollider boxCol = mb.GetComponentInChildren<BoxCollider>();
						
						if(boxCol != null)
						{
							// isActive is true here, so inverse turns this into disabling.
							boxCol.enabled = inverse ? !isActive : isActive;
						}
						mb.enabled = inverse ? !isActive : isActive;
					}
				}
			}
		}
		else
		{
			foreach (MonoBehaviour mb in targets)
			{
				if (enabled && mb != null)
				{
					BoxCollider boxCol = mb.GetComponentInChildren<BoxCollider>();
					
					if(boxCol != null)
					{
						boxCol.enabled = false;
					}
					mb.enabled = false;
				}
			}
		}
	}
	
	void OnActivate(bool isActive)
	{
		if (!mUsingDelegates) OnActivateDelegate(isActive);
	}
}
