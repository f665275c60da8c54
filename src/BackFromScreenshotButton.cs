/*
 * Closes the photo preview, resumes the scene's animations and slides the listed buttons sideways,
 * then shows the rescan or rotate control for the current interaction mode. The slide distance is
 * set from the screen size in Start, and each button eases to its target in its own coroutine.
 */
using UnityEngine;
using System.Collections;

public class BackFromScreenshotButton : MonoBehaviour
{
    public InteractManager sceneManager;
    public MOSPhotoCamera photoManager;
    public UIButton[] buttonsToSlide;
    public bool slideHorizontal;
    public GameObject rescanButtonRoot;
    public GameObject rotateSliderRoot;

    public bool slideIn = true;
    private float buttonDelta = Screen.height + 3f;

    public UICheckbox[] buttonsToUncheck;

    IEnumerator Start()
    {
        if (slideHorizontal)
            buttonDelta = Screen.width+1;
        else
            buttonDelta = Screen.height + 3f;
        yield return null;
    }

    void OnClick()
    {
        StartCoroutine(SlideButtons());
        photoManager.ClosePreview();
        sceneManager.ResumeAnimations();

        if (sceneManager.currentMode == InteractManager.InteractMode.UDT)
        {
            NGUITools.SetActive(rescanButtonRoot, true);
        } else if (sceneManager.currentMode == InteractManager.InteractMode.LIFESIZE)
        {
            NGUITools.SetActive(rotateSliderRoot, true);
        }
    }

    IEnumerator SlideButtons()
    {
        // Only horizontal slides move anything. Example: slideIn true, x 0 and a screen width of
        // 1280 give a buttonDelta of 1281 and a target of -1281.
        for (int i = 0; i < buttonsToSlide.Length; i++ )
        {
            UIButton button = buttonsToSlide[i];
            Vector3 currPos = button.transform.localPosition;
            if (slideHorizontal)
            {
                float newX = (slideIn) ? currPos.x - buttonDelta : currPos.x + buttonDelta;
                StartCoroutine(SlideButton(button, newX));
            }
        }
        for (int i = 0; i < buttonsToUncheck.Length; i++)
        {
            buttonsToUncheck[i].isChecked = false;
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

        // tParam grows 0.05 per frame, so the slide takes about 20 frames. Each step lerps from
        // the current x, so the motion eases, and Lerp clamps t at 1, so the last frame lands on
        // toValue. y and z are forced to 0.
        while (tParam < 1) {
			tParam += speed; 
            if (slideHorizontal)
            {
                theButton.transform.localPosition = new Vector3(Mathf.Lerp(theButton.transform.localPosition.x, toValue, tParam), 0, 0);
            }
		    yield return null;
		}
    }
}
