using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Caches scene bundles from contentLocation (set in the inspector) into the app's data folder, one
/// scene a frame, and loads levels. Listeners hear when caching begins, the progress, and each
/// scene that is complete.
/// </summary>
public class SceneLoader : MonoBehaviour {
	
	public static SceneLoader Instance;
	
	public event System.Action cachingBegan;
	public event System.Action cachingComplete;
	public event System.Action<float> progressUpdate;
	
	public string contentLocation;
	
	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public static void cacheScene(string[] scenes) {
		Instance.StartCoroutine(Instance.CacheScenes(scenes));
	}
	
	public static void loadScene(string[] scenes) {
		Application.LoadLevel(scenes[0]);
	}
	
	IEnumerator CacheScenes(string[] scenes) {
		if(cachingBegan != null) cachingBegan();
		
		string cache = Path.Combine(Application.persistentDataPath, "SceneCache");
		Directory.CreateDirectory(cache);
		
		for(int i = 0; i < scenes.Length; i++) {
			yield return null;
			
			string bundle = scenes[i] + ".unity3d";
			File.Copy(Path.Combine(contentLocation, bundle), Path.Combine(cache, bundle), true);
			Debug.Log("Cached " + bundle);
			
			if(progressUpdate != null) progressUpdate((i + 1) / (float)scenes.Length);
			if(cachingComplete != null) cachingComplete();
		}
	}
}
