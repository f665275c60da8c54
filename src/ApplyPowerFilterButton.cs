/*
 * Toggles a power filter overlay on the camera with each click, and clears the applied flag on the
 * listed sibling buttons.
 */
using UnityEngine;

public class ApplyPowerFilterButton : MonoBehaviour
{
	public MOSPhotoCamera.PowerFilters powerFilter;
	public MOSPhotoCamera screenshotManager;
	public ApplyPowerFilterButton[] otherFilterButtons;
	[HideInInspector] public bool filterApplied = false;

	void OnClick()
	{
		if (!filterApplied)
		{
			StartCoroutine(screenshotManager.ApplyPowerFilterOverlay(powerFilter));
		}
		else
		{
			// A second click removes the overlay by requesting None instead of this button's
			// filter.
			StartCoroutine(screenshotManager.ApplyPowerFilterOverlay(MOSPhotoCamera.PowerFilters.None));
		}

		filterApplied = !filterApplied;

		foreach (ApplyPowerFilterButton otherFilterButton in otherFilterButtons)
		{
			// After this reset, the next click on a sibling applies its filter rather than
			// removing it.
			otherFilterButton.filterApplied = false;
		}
	}
}
