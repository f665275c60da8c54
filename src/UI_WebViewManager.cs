/*
 * Opens URLs for the explore buttons once the loading background is hidden and remembers the last
 * URL in PlayerPrefs. Hide stores about:blank and closes the inline web view, which also happens
 * in Start and OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class UI_WebViewManager : MonoBehaviour {
	
	public UISprite titlebar;
	
	private bool _webViewShown = false;
	private float scale = .5f;
	private string viewName = "MOSWebViewController";
	
	private const string urlPlayerPrefsKey = "MOSWebViewURLKey";
	
	void Start() {
		EtceteraAndroid.inlineWebViewClose();
	}
	
	
	public void showViewWithURL(string url) {
		StartCoroutine(_showViewWithURL(url));
	}
	
	IEnumerator _showViewWithURL(string url) {
		while(LoadingScreen.Instance.bg.activeSelf) yield return null;
		if(!_webViewShown) {
		}
		// Reached only after the loading background turns inactive.
		Application.OpenURL(url);
		PlayerPrefs.SetString(urlPlayerPrefsKey, url);
		yield return null;
	}
	
	public void Hide() {
		PlayerPrefs.SetString(urlPlayerPrefsKey, "about:blank");
		_webViewShown = false;
		EtceteraAndroid.inlineWebViewClose();
	}
	
	void OnDestroy() {
		Hide();
	}
}
