/*
 * Closes the filters popup and shows the photo preview again. If photo filters are still locked,
 * it also unchecks the power button.
 */
using UnityEngine;

public class PowerFiltersCloseButton : MonoBehaviour {
	
	public GameObject powerFiltersPopupRoot;
	public MOSPhotoCamera screenshotManager;
	public UICheckbox powerButton;
	
	void OnClick()
	{
		powerFiltersPopupRoot.SetActive(false);		
		screenshotManager.ShowPreview();
		if(!Unlocks.PhotoFilters)
		{
			powerButton.isChecked = false;
		}
	}
}
