/*
 * Drives the camera's rotation from the device sensors. Start wraps the camera in a new parent at
 * the same position, and LateUpdate writes the sensor rotation as its local rotation. The
 * tracker's world center mode is NONE while this exists and is restored in OnDestroy.
 */
using UnityEngine;

public class CameraMotion : MonoBehaviour 
{	
	Transform _transform;
	
	QCARBehaviour.WorldCenterMode previousWorldCenterMode;

	void Start() 
	{
		_transform = transform;

		Transform oldParent = _transform.parent;
		GameObject newParent = new GameObject("CameraMotion");
		newParent.transform.position = transform.position;
		_transform.parent = newParent.transform;
		newParent.transform.parent = oldParent;

		previousWorldCenterMode = QCARManager.Instance.WorldCenterMode;
		QCARManager.Instance.WorldCenterMode = QCARBehaviour.WorldCenterMode.NONE;

        SensorHelper.ActivateRotation();
	}

	void LateUpdate() 
	{	
        _transform.localRotation = SensorHelper.rotation;
	}

    void OnDestroy()
    {
        QCARManager.Instance.WorldCenterMode = previousWorldCenterMode;
    }
}
