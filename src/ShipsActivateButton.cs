using UnityEngine;
using System.Collections;

/// <summary>
/// Toggles the current ship between activated and deactivated, playing the matching animation and
/// sounds and flipping the button label to name the next action.
/// </summary>
public class ShipsActivateButton : MonoBehaviour {

	[HideInInspector]
	public Animation shipAnimation;
	
	public AudioSource shipActivateAudio;
	public AudioSource shipIdleAudio;
	public AudioSource shipDeactivateAudio;
	
	
	public GameObject blackZeroTerraform;
	
	[SerializeField] private UILabel buttonLabel;
	bool isActivate = true;
	
	/// <summary>
	/// NGUI sends OnPress on both press and release; acting only on release runs the toggle once
	/// per tap.
	/// </summary>
	void OnPress (bool isPressed)
	{	
		if (isPressed){
			return;
		}
		StartCoroutine(_OnPress());
	}
	
	IEnumerator _OnPress ()
	{
		if (isActivate){
			Debug.Log("Activate");
			shipAnimation.Play("activate");	

			shipActivateAudio.Play();
			
			buttonLabel.text = "DEACTIVATE";
			
			// The Animation's string form starts with its GameObject name, so only ships whose
			// object name starts with "Black" drive the terraform object.
			if (shipAnimation.ToString().StartsWith("Black")){
				StartCoroutine("StartTerraform");
			}
			
			StartCoroutine("StartShipIdle");
			
		} else {
			Debug.Log("Deactivate");
			StopCoroutine("StartShipIdle");
			StopCoroutine("StartTerraform");
			shipAnimation.Play("deactivate");	
			
			if (shipIdleAudio){
				shipIdleAudio.Stop();
			}
		
			shipDeactivateAudio.Play();
			
			buttonLabel.text = "ACTIVATE";
			
			if (shipAnimation.ToString().StartsWith("Black")){
				StartCoroutine(StopTerraform());
			}
		}
		
		// The flag flips after both branches, so isActivate always names the action the next tap
		// will perform.
		isActivate = !isActivate;
		yield return null;
	}
	
	IEnumerator StartTerraform (){
		// The terraform object appears 2.5 seconds after activation starts, unless a deactivation
		// comes first; it is hidden 0.5 seconds after deactivation.
		yield return new WaitForSeconds(2.5f);
		blackZeroTerraform.SetActive(true);
	}
	
	IEnumerator StopTerraform (){
		yield return new WaitForSeconds(0.5f);
		blackZeroTerraform.SetActive(false);
	}	
	
	IEnumerator StartShipIdle (){
		
		// Waits a frame at a time until the activate clip ends, then loops the idle animation and
		// sound.
		while (shipAnimation.isPlaying){
			yield return null;
		}
		
		shipAnimation.Play("idle");
		
		if (shipIdleAudio){
			shipIdleAudio.loop = true;
			shipIdleAudio.Play();
		}
	}
	
	/// <summary>
	/// Resets the toggle without playing anything, dropping an idle that is still waiting. With the
	/// default true the label reads "ACTIVATE" and the next tap activates.
	/// </summary>
	public void ChangeState (bool activate=true){
		
		StopCoroutine("StartShipIdle");
		if (shipIdleAudio && shipIdleAudio.isPlaying){
			shipIdleAudio.Stop();
		}
		
		buttonLabel.text = activate ? "ACTIVATE" : "DEACTIVATE";
		isActivate = activate;
	}
}
