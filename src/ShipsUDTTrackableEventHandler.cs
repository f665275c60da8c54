/*
 * Reacts to tracking changes of the target on this object. On found it hands itself to every ship
 * select button, enables the ship whose ID matches the saved current-ship preference, and turns on
 * child renderers and colliders; on lost it turns them off and hides the activate button.
 * EnableCurrentShipModel is also called by the select buttons and returns early while tracking is
 * lost. The shown ship's animation, audio and terraform object are copied into the activate
 * button, which then plays them.
 */
using UnityEngine;

public class ShipsUDTTrackableEventHandler : MonoBehaviour,
        	ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;
	
	[SerializeField] private GameObject[] ships;
	[SerializeField] private string[] shipPlayerPrefIDs;
	
	[SerializeField] private ShipUDTSelectButton[] shipButtons;
	[SerializeField] private ShipsActivateButton activateButton;

    public bool isTrackingFound;

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
		
		// Starts in the lost state so the content stays hidden until the first detection.
		OnTrackingLost();
    }

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // DETECTED and TRACKED count as found; any other status is handled as lost.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }


    private void OnTrackingFound()
    {
        isTrackingFound = true;
		
		// Select buttons receive this handler before the ship is chosen, and the current ship is
		// enabled before the renderer pass below.
		UpdateShipSelectionButtons();
		EnableCurrentShipModel();
		
		// GetComponentsInChildren skips inactive objects by default, so ships deactivated just
		// above are not re-enabled here.
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();

        // Enable rendering:
        foreach (Renderer component in rendererComponents) {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents) {
            component.enabled = true;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }
	
	
    private void OnTrackingLost()
    {
        isTrackingFound = false;
		
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
        Collider[] colliderComponents = GetComponentsInChildren<Collider>();

        // Disable rendering:
        foreach (Renderer component in rendererComponents) {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents) {
            component.enabled = false;
        }
		
		if (activateButton){
			NGUITools.SetActive(activateButton.gameObject, false);
		}

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
	
	public void EnableCurrentShipModel (){
		if (!isTrackingFound){
			return;
		}
		
		int shipsLength = shipPlayerPrefIDs.Length;
		
		for (int i=0; i < shipsLength; i++) {
			// Matches by index: ships[i] pairs with shipPlayerPrefIDs[i], so both arrays must be
			// in the same order and ships at least as long.
			if (PlayerPrefs.GetString(ShipsUDTSceneManager.shipPlayerPref) == shipPlayerPrefIDs[i])
			{
				Debug.Log("We are going to enable: " + ships[i]);
				ships[i].SetActive(true);
				
				Renderer[] rendererComponents = ships[i].GetComponentsInChildren<Renderer>();
		        Collider[] colliderComponents = ships[i].GetComponentsInChildren<Collider>();
		
		        // Enable rendering:
		        foreach (Renderer component in rendererComponents) {
		            component.enabled = true;
		        }
		
		        // Enable colliders:
		        foreach (Collider component in colliderComponents) {
		            component.enabled = true;
		        }
				
				// Each ship needs a UDTShipInfo; its clips and terraform object become the
				// activate button's targets.
				UDTShipInfo info = ships[i].GetComponent<UDTShipInfo>();
				
				activateButton.shipAnimation = info.theShip;
				activateButton.shipActivateAudio = info.activateAudio;
				activateButton.shipDeactivateAudio = info.deactivateAudio;
				activateButton.shipIdleAudio = info.idleAudio;
				
				activateButton.blackZeroTerraform = info.blackZeroTerraform;
				
				NGUITools.SetActive(activateButton.gameObject, true);
			}
			else
			{
				ships[i].SetActive(false);
			}
		}
	}
	
	private void UpdateShipSelectionButtons(){
		Debug.Log("tracker name: " + mTrackableBehaviour.TrackableName);
		
		foreach(ShipUDTSelectButton selectButton in shipButtons){
			selectButton.teh = this;
		}
	}
}
