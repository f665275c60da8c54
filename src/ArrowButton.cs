/*
 * Swaps which of two arrow icons is visible and enables the listed colliders only while the down
 * arrow is shown after the swap; this assumes exactly one icon starts active.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
    [SerializeField]
    private GameObject downArrowIcon;
    [SerializeField]
    private GameObject upArrowIcon;
    [SerializeField]
    private BoxCollider[] collidersToToggle;

    private void SwitchArrowIcon()
    {
        NGUITools.SetActive(downArrowIcon, !downArrowIcon.activeSelf);
        NGUITools.SetActive(upArrowIcon, !upArrowIcon.activeSelf);
        foreach (BoxCollider collider in collidersToToggle)
        {
            collider.enabled = downArrowIcon.activeSelf;
        }
    }
}
