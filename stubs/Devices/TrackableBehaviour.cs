// Stand-in for the AR tracker's trackable target: the host sets what the camera sees, handlers hear it.
using UnityEngine;
using System.Collections.Generic;

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

	// Set in the inspector.
	public string trackableName = "";

	Status mStatus = Status.UNKNOWN;

	[System.NonSerialized]
	List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();

	public Status CurrentStatus { get { return mStatus; } }

	public string TrackableName { get { return trackableName; } }

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		if (mHandlers == null) mHandlers = new List<ITrackableEventHandler>();
		if (handler != null && !mHandlers.Contains(handler)) mHandlers.Add(handler);
	}

	// Host side: the camera now sees the target this way.
	public void SetStatus(Status newStatus)
	{
		if (newStatus == mStatus) return;
		Status previous = mStatus;
		mStatus = newStatus;
		Debug.Log("Trackable " + trackableName + ": " + previous + " -> " + newStatus);
		if (mHandlers == null) return;
		foreach (ITrackableEventHandler handler in mHandlers.ToArray())
		{
			handler.OnTrackableStateChanged(previous, newStatus);
		}
	}
}
