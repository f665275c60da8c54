/*
 * Closes the photo preview in the 2D scene, slides the listed buttons sideways, unchecks the
 * listed checkboxes and shows every pose button again. When sliding horizontally, the distance is
 * the screen width plus 1, set in Start, and each button eases toward its target over about 20
 * frames.
 */
using UnityEngine;
using System.Collections;

public class BackFromScreenshotButton2D : MonoBehaviour
{
    public Interact2DManager sceneManager;
    public MOSPhotoCamera photoManager;
    public UIButton[] buttonsToSlide;
    public GameObject[] poseButtons;
    public bool slideHorizontal;

    public bool slideIn = true;
    private float buttonDelta = Screen.height + 3f;

    public UICheckbox[] buttonsToUncheck;

    void Start()
    {
        if (slideHorizontal)
            buttonDelta = Screen.width + 1;
        else
            buttonDelta = Screen.height + 3f;
    }

    void OnClick()
    {
        StartCoroutine(SlideButtons());
        photoManager.ClosePreview();
    }

    IEnumerator SlideButtons()
    {
        for (int i = 0; i < buttonsToSlide.Length; i++)
        {
            UIButton button = buttonsToSlide[i];
            Vector3 currPos = button.transform.localPosition;
            if (slideHorizontal)
            {
                // Sliding in subtracts the distance and sliding out adds it; when Screen.width is
                // above 1500, SlideButton replaces the target with 0.
                float newX = (slideIn) ? currPos.x - buttonDelta : currPos.x + buttonDelta;
                StartCoroutine(SlideButton(button, newX));
            }
        }
        for (int i = 0; i < buttonsToUncheck.Length; i++)
        {
            buttonsToUncheck[i].isChecked = false;
        }
        foreach (GameObject button in poseButtons)
        {
            NGUITools.SetActive(button, true);
        }
        yield return null;
    }

    IEnumerator SlideButton(UIButton theButton, float toValue)
    {
        float speed = 0.05f;
        float tParam = 0;
        if (Screen.width > 1500)
        {
            toValue = 0;
        }

        while (tParam < 1)
        {
            tParam += speed;
            if (slideHorizontal)
            {
                // Interpolates from the current x each frame, so the steps shrink as the button
                // nears toValue; y and z are forced to 0.
                theButton.transform.localPosition = new Vector3(Mathf.Lerp(theButton.transform.localPosition.x, toValue, tParam), 0, 0);
            }
            yield return null;
        }
    }
}
