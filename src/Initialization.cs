using UnityEngine;

/// <summary>
/// Component of the first scene, where the app starts: records which regional build this is, then
/// opens the main menu.
/// </summary>
public class Initialization : MonoBehaviour {
	
	public static bool IsCanadaBuild = false;
	
	public bool isCanadaBuild;
	
	void Awake() {
		IsCanadaBuild = isCanadaBuild;
	}
	
	void Start() {
		Application.LoadLevel("MainMenu");
	}
}
