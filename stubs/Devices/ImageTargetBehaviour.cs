// Stand-in for the AR tracker's image target: a trackable printed picture.
using UnityEngine;

public class ImageTargetBehaviour : TrackableBehaviour
{
}
