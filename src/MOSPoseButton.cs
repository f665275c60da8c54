/*
 * Clicking this button loads its pose scene additively, first destroying any object named "Pose".
 * MOS1 and MOS2 always load and hide the ghost tracker. User only hides the tracker. MOS3 and Zod
 * load only when the PremierePass unlock is both available and owned.
 */
using UnityEngine;

public class MOSPoseButton : MonoBehaviour 
{
	public enum MOSPose
	{
		MOS1,
		MOS2,
		User,
		MOS3,
		Zod
	};
	
	[SerializeField]
	private MOSPose pose = MOSPose.MOS1;
	
	[SerializeField]
	private GameObject premiereInstructions;
	[SerializeField]
	private GameObject premiereGhostTracker;
	
	void OnClick()
	{
		string level = string.Empty;
		
		// if we have an existing Pose object, delete it before loading the new pose
		GameObject deleteTarget = GameObject.Find("Pose");
		// DestroyImmediate removes the old pose at once, before the new scene adds its own.
		if(deleteTarget)
			GameObject.DestroyImmediate(deleteTarget);
			
		
		switch(pose)
		{
		case MOSPose.MOS1:
			level = "Interact_MOS1";
			NGUITools.SetActive(premiereGhostTracker, false);
			Application.LoadLevelAdditive(level);
			break;
		case MOSPose.MOS2:
			level = "Interact_MOS2";
			NGUITools.SetActive(premiereGhostTracker, false);
			Application.LoadLevelAdditive(level);
			break;
		case MOSPose.User:
			NGUITools.SetActive(premiereGhostTracker, false);
			break;
		case MOSPose.MOS3:
			level = "Interact_MOS3";
			// If the unlock is available but not owned, each click toggles the ghost tracker. If
			// the unlock is not available at all, each click toggles the premiere instructions
			// instead.
			if(Unlocks.isUnlockAvailable("PremierePass"))
			{
				if(Unlocks.PremierePass)
				{
					Application.LoadLevelAdditive(level);
				}
				else
				{
					NGUITools.SetActive(premiereGhostTracker, !premiereGhostTracker.activeSelf);
				}
			}
			else
			{
				NGUITools.SetActive(premiereInstructions, !premiereInstructions.activeSelf);
			}
			break;
		case MOSPose.Zod:
			level = "Interact_Zod";
			if(Unlocks.isUnlockAvailable("PremierePass"))
			{
				if(Unlocks.PremierePass)
				{
					Application.LoadLevelAdditive(level);
				}
				else
				{
					NGUITools.SetActive(premiereGhostTracker, !premiereGhostTracker.activeSelf);
				}
			}
			else
			{
				NGUITools.SetActive(premiereInstructions, !premiereInstructions.activeSelf);
			}
			break;
		}
	}
}
