// Stand-in for the NGUI UI kit's NGUITools helpers: activation, UI sounds and an inclusive random.
using UnityEngine;

public static class NGUITools
{
	// The last clip played, for tests.
	public static AudioClip lastSound;

	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
	}

	public static void PlaySound(AudioClip clip)
	{
		if (clip == null) return;
		Debug.Log("UI sound: " + clip.name);
		lastSound = clip;
	}

	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}

	public static void Reset()
	{
		lastSound = null;
	}
}
