/*
 * Awake clears the premiere pass unlock when restartPremierePass is set. Closing the instructions
 * turns the characters root back on, along with its children's renderers and colliders, and clears
 * the flag read through InstructionsAreShowing.
 */
using UnityEngine;

public class Interact2DManager : MonoBehaviour
{
	public bool restartPremierePass;
	public Camera arCamera;
	
    public GameObject charactersRoot;
    public GestureHandler gestureHandler;

    private bool instructionsAreShowing = false;

    private MOSPoseButton.MOSPose currentPose;
    private bool canShowModels = true;

    void Awake()
    {
		if(restartPremierePass) {
			Debug.Log ("Deactivating premiere pass unlock...");
			Unlocks.PremierePass = false;
		}
    }

    // Use this for initialization
    void Start()
    {
    }

    #region Character roots
    void ActivateCharacterRoot()
    {
        charactersRoot.SetActive(true);

        // These calls skip children whose own GameObject is inactive, so only renderers and
        // colliders under active children are re-enabled.
        Renderer[] renderers = charactersRoot.GetComponentsInChildren<Renderer>();
        Collider[] colliders = charactersRoot.GetComponentsInChildren<Collider>();

        foreach (Renderer renderer in renderers)
        {
            renderer.enabled = true;
        }

        foreach (Collider collider in colliders)
        {
            collider.enabled = true;
        }
    }
    #endregion

    private void InstructionsWereClosed()
    {
        Debug.Log("InstructionsWereClosed");

        ActivateCharacterRoot();
        instructionsAreShowing = false;
    }

    public bool InstructionsAreShowing
    {
        get { return instructionsAreShowing; }
    }
}
