using UnityEngine;

/// <summary>
/// Turns each target that the builder makes from the camera frame into a copy of the target
/// template, replacing the last one. A build that comes while forceCancellation is set is dropped
/// and the flag cleared.
/// </summary>
public class UserDefinedTargetEventHandler : MonoBehaviour, IUserDefinedTargetEventHandler {
	
	public UserDefinedTargetBuildingBehaviour targetBuilder;
	public ImageTargetBehaviour ImageTargetTemplate;
	public bool forceCancellation;
	
	private GameObject lastTarget;
	
	void Start() {
		targetBuilder.RegisterEventHandler(this);
	}
	
	public void OnNewTrackableSource() {
		if(forceCancellation) {
			Debug.Log("Target build cancelled");
			forceCancellation = false;
			return;
		}
		
		if(lastTarget != null)
			Destroy(lastTarget);
		
		lastTarget = ((ImageTargetBehaviour)Instantiate(ImageTargetTemplate)).gameObject;
		lastTarget.SetActive(true);
	}
}
