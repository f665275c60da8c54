/*
 * Watches image targets; the first time any is tracked it saves the unlock under PlayerPrefsKey,
 * logs a metric, marks two features as new, shows the popup and destroys itself. A key that is
 * already unlocked destroys the component at Start.
 */
using UnityEngine;

public class POPUnlock : MonoBehaviour
{
	public string PlayerPrefsKey;
	public ImageTargetBehaviour[] targets;
	public GameObject popupRoot;
	
	private bool _isUnlocked = false;
	
	// Use this for initialization
	void Start ()
	{
		bool alreadyUnlocked = Unlocks.getUnlock(this.PlayerPrefsKey);
		if(alreadyUnlocked) {
			Debug.Log(PlayerPrefsKey + " already unlocked, destroying component.");
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		for(int i = 0; i < this.targets.Length; i++) {
			if(this.targets[i].CurrentStatus == TrackableBehaviour.Status.TRACKED) {
				Debug.Log(PlayerPrefsKey + " target found, unlocking");
				Unlocks.setUnlock(PlayerPrefsKey, true);
				// Re-read because setUnlock skips the write while the key's unlock is unavailable.
				bool isUnlocked = Unlocks.getUnlock(this.PlayerPrefsKey);
				if(isUnlocked) {
					Metrics.Event("POP_unlock_event");
					PlayerPrefs.SetInt("CrestBurnStillNew", 1);
					PlayerPrefs.SetInt("PhotoFilterStillNew", 1);
					PlayerPrefs.Save();
					popupRoot.SetActive(true);
					Destroy(this);
				}
			}	
		}			
	}
}
