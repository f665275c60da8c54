using UnityEngine;

/// <summary>
/// Loading overlay shared by every scene: a background, content with a spinner animation and a
/// progress label. It survives level loads and hides itself once a level has loaded.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	
	public static LoadingScreen Instance;
	
	public GameObject bg;
	public GameObject content;
	public UILabel progressLabel;
	
	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	void OnLevelWasLoaded(int level) {
		bg.SetActive(false);
		content.SetActive(false);
	}
	
	public void SetProgressLabel(int done, int total) {
		progressLabel.text = done + "/" + total;
	}
}
