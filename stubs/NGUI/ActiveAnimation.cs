// Stand-in for the NGUI UI kit's ActiveAnimation: plays an object's animation in a direction.
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public class ActiveAnimation : MonoBehaviour
{
	// The direction of the last Play, for tests.
	public Direction direction = Direction.Forward;

	public static ActiveAnimation Play(Animation anim, Direction playDirection)
	{
		if (anim == null) return null;
		ActiveAnimation active = anim.GetComponent<ActiveAnimation>();
		if (active == null) active = anim.gameObject.AddComponent<ActiveAnimation>();
		active.direction = playDirection;
		anim.Play();
		return active;
	}
}
