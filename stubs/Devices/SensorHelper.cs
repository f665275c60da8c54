// Stand-in for the gyroscope helper plug-in: the device's rotation, set by the host.
using UnityEngine;

public static class SensorHelper
{
	public static bool rotationActive = false;

	// Host side: the device's current rotation.
	public static Quaternion rotation = Quaternion.identity;

	public static void ActivateRotation()
	{
		rotationActive = true;
		Debug.Log("Sensor rotation activated");
	}

	public static void Reset()
	{
		rotationActive = false;
		rotation = Quaternion.identity;
	}
}
