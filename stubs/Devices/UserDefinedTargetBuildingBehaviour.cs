// Stand-in for the AR tracker's user-defined target builder: scans, and the host builds a target from the camera frame.
using UnityEngine;
using System.Collections.Generic;

public interface IUserDefinedTargetEventHandler
{
	void OnNewTrackableSource();
}

public class UserDefinedTargetBuildingBehaviour : MonoBehaviour
{
	bool mScanning = false;

	[System.NonSerialized]
	List<IUserDefinedTargetEventHandler> mHandlers = new List<IUserDefinedTargetEventHandler>();

	public bool IsScanning { get { return mScanning; } }

	public void StartScanning()
	{
		mScanning = true;
		Debug.Log("Target builder: scanning");
	}

	public void StopScanning()
	{
		mScanning = false;
		Debug.Log("Target builder: stopped scanning");
	}

	public void RegisterEventHandler(IUserDefinedTargetEventHandler handler)
	{
		if (mHandlers == null) mHandlers = new List<IUserDefinedTargetEventHandler>();
		if (handler != null && !mHandlers.Contains(handler)) mHandlers.Add(handler);
	}

	// Host side: the user framed something and a target was built from it (only while scanning).
	public bool BuildTargetFromCameraFrame()
	{
		if (!mScanning) return false;
		Debug.Log("Target builder: new target from the camera frame");
		if (mHandlers != null)
		{
			foreach (IUserDefinedTargetEventHandler handler in mHandlers.ToArray())
			{
				handler.OnNewTrackableSource();
			}
		}
		return true;
	}
}
