/*
 * Runs a scene whose two characters share one root, switching between a lifesize view attached to
 * the camera and a view placed on a scanned user-defined target. Each frame, Update starts the
 * AnimateCharacter loop for the active character when no loop is running. The characterIsAnimating
 * flag keeps a second loop from starting. ShowUDTInstructions and ShowLifesizeInstructions record
 * the pending mode and show its instruction panel. InstructionsWereClosed then commits
 * currentMode, starts scanning or re-enables the characters, and shows or hides the rotation
 * slider. SwapCharacters stops any loop, activates one character and hands it to the rotation
 * slider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InteractManager : MonoBehaviour {
	
	public enum InteractMode { LIFESIZE, UDT };
	
	/// <summary>
	/// Changed only in InstructionsWereClosed. It is passed to the rotation slider, which keeps
	/// itself hidden in UDT mode.
	/// </summary>
	public InteractMode currentMode = InteractMode.LIFESIZE;
	
	public Camera arCamera;
	public GameObject charactersRoot;
	public Transform MOS;
	public Transform Zod;
	
	public GestureHandler gestureHandler;
	
	private bool instructionsAreShowing = false;
	/// <summary>
	/// True from the moment Update starts a loop until the loop ends, SwapCharacters stops it, or
	/// ResumeAnimations clears it; while true, Update starts nothing.
	/// </summary>
	private bool characterIsAnimating = false;
	
	public UserDefinedTargetBuildingBehaviour targetBuildingBehaviour;
	public UserDefinedTargetEventHandler targetEventHandler;
	
	public RotationSliderHandler rotationSlider;
	
	public UIWidget UDTInstructions;
	public UIWidget LifesizeInstructions;
	
	/// <summary>
	/// Written by both Show methods, so the last call decides the value; InstructionsWereClosed
	/// reads it to pick the mode.
	/// </summary>
	private bool isInLifesizeMode = true;
	
	public RescanButton rescanButtonManager;
	
	public string leftIdleAnimationName;
	public string rightIdleAnimationName;
	public string leftToRightSwitchAnimationName;
	public string rightToLeftSwitchAnimationName;
	
	public AudioSource MOSRtoL;
	public AudioSource MOSLtoR;
	public AudioSource ZodRtoL;
	public AudioSource ZodLtoR;
	
	private CrestToggleButton.CrestState currentCrestState;
	public CrestToggleButton crestToggleButton;
	private bool canShowModels = true;
	
	// Use this for initialization
	void Start () 
	{
		// Lifesize is shown last, so isInLifesizeMode ends true. Zod starts hidden, so Update
		// animates MOS first.
		ShowUDTInstructions(false);
		ShowLifesizeInstructions(true);
		Zod.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// The flag is set only when a loop starts, so after ResumeAnimations a clip that is still
		// playing ends before the next loop starts.
		if(MOS.gameObject.activeSelf && !characterIsAnimating)
		{
			if(!MOS.animation.isPlaying)
			{
				characterIsAnimating = true;
				Debug.Log("Animate MOS...");
				// Started by name so that StopCoroutine("AnimateCharacter") in PauseAnimations and
				// SwapCharacters can stop it.
				StartCoroutine("AnimateCharacter", MOS.animation);
			}
		}
		else if(Zod.gameObject.activeSelf && !characterIsAnimating)
		{
			if(!Zod.animation.isPlaying)
			{
				characterIsAnimating = true;
				Debug.Log("Animate Zod...");
				StartCoroutine("AnimateCharacter", Zod.animation);
			}
		}
	}
	
	public void PauseAnimations()
	{
		// Leaves characterIsAnimating true, so Update starts no new loop until ResumeAnimations
		// clears the flag.
		StopCoroutine("AnimateCharacter");
	}
	
	public void ResumeAnimations()
	{
		characterIsAnimating = false;
	}
	
	/// <summary>
	/// One cycle: idle on the left for 6 s, play the left-to-right sound and switch clip, wait for
	/// playback to end, then do the same mirrored from the right; clearing the flag at the end lets
	/// Update start the next cycle. Any animation other than MOS's gets Zod's sounds.
	/// </summary>
	IEnumerator AnimateCharacter(Animation anim)
	{		
		float timeToIdleBeforeSwitchingSides = 6.0f;
		AudioSource lToRAudio = anim == MOS.animation ? MOSLtoR : ZodLtoR;
		AudioSource rToLAudio = anim == MOS.animation ? MOSRtoL : ZodRtoL;
		
		anim.CrossFade(leftIdleAnimationName);

		yield return new WaitForSeconds(timeToIdleBeforeSwitchingSides);
		lToRAudio.Play();
		anim.CrossFade(leftToRightSwitchAnimationName);
		
		// Polls once per frame until the cross-faded clip has stopped.
		while(anim.isPlaying)
		{
			yield return null;
		}
		
		anim.CrossFade(rightIdleAnimationName);

		yield return new WaitForSeconds(timeToIdleBeforeSwitchingSides);
		rToLAudio.Play();
		anim.CrossFade(rightToLeftSwitchAnimationName);
		
		while(anim.isPlaying)
		{
			yield return null;
		}
		
		characterIsAnimating = false;
	}
	
	/// <summary>
	/// Re-enables every child renderer and collider as well as activating the root, since
	/// activating the root alone leaves them in whatever state they had.
	/// </summary>
	void ActivateCharacterRoot()
	{
		charactersRoot.SetActive(true);
		Renderer[] renderers = charactersRoot.GetComponentsInChildren<Renderer>();
		Collider[] colliders = charactersRoot.GetComponentsInChildren<Collider>();
		
		foreach(Renderer r in renderers)
		{
			r.enabled = true;
		}
		
		foreach(Collider c in colliders)
		{
			c.enabled = true;
		}
	}
	
	// UDT or Lifesize select
	public void ShowUDTInstructions(bool show)
	{
		// Calling this with false also sets lifesize mode, which matches the paired
		// ShowLifesizeInstructions(true) call.
		isInLifesizeMode = !show;
		
		NGUITools.SetActive(UDTInstructions.gameObject, show);
		
		if(show)
		{
			instructionsAreShowing = true;
			gestureHandler.ignoreInput = true;
			charactersRoot.SetActive(false);
				
			MOS.localPosition = Vector3.zero;
			Zod.localPosition = Vector3.zero;
		}
		
		rescanButtonManager.EnableRescanButton(false);
	}
	
	public void ShowLifesizeInstructions(bool show)
	{
		isInLifesizeMode = show;
		NGUITools.SetActive(LifesizeInstructions.gameObject, show);
		
		if(show)
		{
			instructionsAreShowing = true;
			gestureHandler.ignoreInput = false;

			// If we're canceling the UDT, we want to cancel its scanning...			
			targetEventHandler.forceCancellation = true;
			// A root not parented to the AR camera was placed on a scanned target. Scanning stops
			// and the root goes back 5 units in front of the main camera, with unit scale and no
			// rotation.
			if(charactersRoot.transform.parent != arCamera.transform)
			{
				targetBuildingBehaviour.StopScanning();

				if(!charactersRoot.activeSelf)
				{
					charactersRoot.SetActive(true);
				}

				Debug.Log("Resetting the character root...");
				charactersRoot.transform.parent = Camera.mainCamera.transform;
				charactersRoot.transform.localPosition = new Vector3(0, 0, 5);
				charactersRoot.transform.localScale = Vector3.one;
				charactersRoot.transform.localRotation = Quaternion.identity;
				charactersRoot.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
						
			// Both characters drop 0.9 units below the root in lifesize view; UDT instructions put
			// them back at zero.
			MOS.localPosition = new Vector3(0, -0.9f, 0);
			Zod.localPosition = new Vector3(0, -0.9f, 0);
		}
		
		rescanButtonManager.EnableRescanButton(false);	
	}
	
	// Crest swap
	private void SwapCharacters(CrestToggleButton.CrestState theState)
	{
		// Stops the loop and both clips, then clears the flag, so Update starts a fresh loop for
		// the newly active character. The User state deactivates both characters, and the slider
		// gets null, which resets and hides it.
		currentCrestState = theState;
		
		StopCoroutine("AnimateCharacter");
		MOS.animation.Stop();
		Zod.animation.Stop();
		
		characterIsAnimating = false;
		
		MOS.gameObject.SetActive(theState == CrestToggleButton.CrestState.MOS);
		Zod.gameObject.SetActive(theState == CrestToggleButton.CrestState.Zod);
		
		if(theState != CrestToggleButton.CrestState.User)
		{
			rotationSlider.SwapCharacter(theState == CrestToggleButton.CrestState.Zod ? Zod : MOS, currentMode);
		}
		else
		{
			rotationSlider.SwapCharacter(null, currentMode);
		}
	}
	
	private void InstructionsWereClosed()
	{
		Debug.Log("InstructionsWereClosed");
		if(!isInLifesizeMode)
		{
			currentMode = InteractMode.UDT;
			targetBuildingBehaviour.StartScanning();

			// The User crest has no character, so UDT mode falls back to MOS.
			if(currentCrestState == CrestToggleButton.CrestState.User)
			{
				crestToggleButton.RevertToMOS();
			}

			// Reparenting is messing up scanning, hide the characters and do it at runtime...			
			charactersRoot.SetActive(false);
		}
		else
		{ 
			// If we're going back to lifesize mode, re-enable the rendering...
			currentMode = InteractMode.LIFESIZE;
			ActivateCharacterRoot();
			rescanButtonManager.EnableRescanButton(false);
		}
		
		// The rotation slider is visible only in lifesize mode.
		NGUITools.SetActive(rotationSlider.gameObject, isInLifesizeMode);
		instructionsAreShowing = false;
	}
	
	public bool InstructionsAreShowing
	{
		get
		{
			// Logs on every read.
			Debug.Log(instructionsAreShowing);
			return instructionsAreShowing;
		}
	}
}
