using UnityEngine;

/// <summary>
/// Turns each target that the builder makes from the camera frame into a copy of the target
/// template, replacing the last one, and moves charactersRoot (when set) onto it. forceCancellation
/// is a request carried out in the next Update: the builder stops scanning and the flag is cleared.
/// </summary>
public class UserDefinedTargetEventHandler : MonoBehaviour, IUserDefinedTargetEventHandler {
	
	public UserDefinedTargetBuildingBehaviour targetBuilder;
	public ImageTargetBehaviour ImageTargetTemplate;
	public GameObject charactersRoot;
	public bool forceCancellation;
	
	private GameObject lastTarget;
	
	void Start() {
		targetBuilder.RegisterEventHandler(this);
	}
	
	void Update() {
		if(forceCancellation) {
			Debug.Log("Target building cancelled");
			targetBuilder.StopScanning();
			forceCancellation = false;
		}
	}
	
	public void OnNewTrackableSource() {
		GameObject newTarget = ((ImageTargetBehaviour)Instantiate(ImageTargetTemplate)).gameObject;
		newTarget.SetActive(true);
		
		if(charactersRoot != null) {
			charactersRoot.transform.parent = newTarget.transform;
			charactersRoot.transform.localPosition = Vector3.zero;
			charactersRoot.SetActive(true);
		}
		
		if(lastTarget != null)
			Destroy(lastTarget);
		
		lastTarget = newTarget;
	}
}
