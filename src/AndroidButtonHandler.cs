using UnityEngine;
using System.Collections;

public class AndroidButtonHandler : MonoBehaviour {
	
	private bool _loading = false;

	#if UNITY_ANDROID
	void Update() {
		if(!_loading && Input.GetKeyDown(KeyCode.Escape)) {
			if(Application.loadedLevelName == "MainMenu")
				Application.Quit();
			else {
				_loading = true;
				StartCoroutine(BackToMainMenu());
				
			}
		}
	}
	
	IEnumerator BackToMainMenu() {
		LoadingScreen.Instance.bg.SetActive(true);
		LoadingScreen.Instance.content.transform.localScale = Vector3.one * 150;
		yield return null;
		Screen.orientation = ScreenOrientation.LandscapeRight;
		int frameCount = 0;
		while(Screen.width<Screen.height) {
			Debug.Log ("Still the wrong resolution for " + (++frameCount) + " frames");
			yield return null;
		}
		
		yield return new WaitForEndOfFrame();
		LoadingScreen.Instance.content.SetActive(true);
		yield return null;
		Application.LoadLevel("MainMenu");
		_loading = false;
		
	}
	#endif
}
