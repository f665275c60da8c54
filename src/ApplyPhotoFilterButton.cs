/*
 * Toggles this button's photo filter overlay on the shared camera, keeping a per-button applied
 * flag so a second click removes the filter. The premiere filter first passes an unlock check that
 * may toggle instructions or a tracker and stop instead. Share messages are set to custom text or
 * reset to match the filter.
 */
using UnityEngine;

public class ApplyPhotoFilterButton : MonoBehaviour
{
    [SerializeField]
    private MOSPhotoCamera.PowerFilters powerFilter;
    [SerializeField]
    private MOSPhotoCamera screenshotManager;
    [SerializeField]
    private ApplyPhotoFilterButton[] otherFilterButtons;
    [SerializeField]
    private GameObject premiereInstructions;
    [SerializeField]
	private GameObject premiereGhostTracker;

    /// <summary>
    /// True while this button's filter is the applied one; other buttons set it back to false
    /// whenever they toggle.
    /// </summary>
    [HideInInspector]
    public bool filterApplied;

    private void OnClick()
    {
        if (powerFilter == MOSPhotoCamera.PowerFilters.Premiere)
        {

            if (Unlocks.isUnlockAvailable("PremierePass"))
            {
                if (Unlocks.PremierePass)
                {
                    SocialFacebook.Instance.UpdateShareMessage("Check out my pic from the Jalvavia Premiere Night advanced screening of 'Man of Steel'");
                    SocialTwitter.Instance.UpdateShareMessage("Check out my pic from the Jalvavia Premiere Night advanced screening of 'Man of Steel' #seesteelfirst #manofsteel");
                    SocialEmail.Instance.UpdateShareMessage("Man of Steel Experience", "Check out my pic from the Jalvavia Premiere Night advanced screening of 'Man of Steel'");
                }
                else
                {
                    // Unlock offered but not owned: removes any object named "Pose" and toggles
                    // the tracker, returning before any filter is applied.
                    GameObject poseObject = GameObject.Find("Pose");
                    if (poseObject)
                    {
                        DestroyImmediate(poseObject);
                    }
                    NGUITools.SetActive(premiereGhostTracker, !premiereGhostTracker.activeSelf);
                    return;
                }
            }
            else
            {
                // Unlock not offered: only the instructions toggle, and the filter and flags stay
                // as they were.
                NGUITools.SetActive(premiereInstructions, !premiereInstructions.activeSelf);
                return;
            }
        }
        else
        {
            SocialFacebook.Instance.ReinitShareMessage();
            SocialEmail.Instance.ReinitShareMessage();
            SocialTwitter.Instance.ReinitShareMessage();
        }

        if (!filterApplied)
        {
           
			StartCoroutine(screenshotManager.ApplyPowerFilterOverlay(powerFilter));
        }
        else
        {
			StartCoroutine(screenshotManager.ApplyPowerFilterOverlay(MOSPhotoCamera.PowerFilters.None));
            SocialFacebook.Instance.ReinitShareMessage();
            SocialEmail.Instance.ReinitShareMessage();
            SocialTwitter.Instance.ReinitShareMessage();
        }

        // Example: A is applied and B is clicked. B's flag is false, so B's overlay starts, and
        // A's flag is cleared so a later click on A reapplies A instead of removing it.
        filterApplied = !filterApplied;
        foreach (ApplyPhotoFilterButton button in otherFilterButtons)
        {
            button.filterApplied = false;
        }
    }
}
