// Stand-in for the AR tracker's scene component; only its world-center modes are used.
using UnityEngine;

public class QCARBehaviour : MonoBehaviour
{
	public enum WorldCenterMode { FIRST_TARGET, NONE }
}
