using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine and device, with the app's shared flags as at launch, and
/// tears the scene down after, so no handler outlives its test.
/// </summary>
public abstract class AppTest : IDisposable {
	protected AppTest() {
		Host.Reset();
		UI_Main.popupActive = false;
		UI_MenuButton.disabledButtons = true;
		Countdown.disabledPopups = true;
		Initialization.IsCanadaBuild = false;
		UI_PhotoShare._isShareMenuOn = false;
		SocialFacebook.Instance.ReinitShareMessage();
		SocialTwitter.Instance.ReinitShareMessage();
		SocialEmail.Instance.ReinitShareMessage();
	}

	public void Dispose() { Host.Reset(); }

	protected static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>A new object of that name holding a T.</summary>
	protected static T Make<T>(string name, GameObject parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>Sets a field, private ones included, as the inspector would.</summary>
	protected static void Set(object target, string field, object value) {
		Field(target.GetType(), field).SetValue(target, value);
	}

	protected static T Get<T>(object target, string field) {
		return (T)Field(target.GetType(), field).GetValue(target);
	}

	static FieldInfo Field(Type type, string name) {
		for (Type t = type; t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return f;
		}
		throw new ArgumentException(type + " has no field " + name);
	}

	/// <summary>The persistent objects of the first level: the loading screen (with the scene loader) and the geofence manager.</summary>
	protected static LoadingScreen MakeLoadingScreen() {
		LoadingScreen loading = Make<LoadingScreen>("LoadingScreen");
		loading.bg = Obj("Background", loading.gameObject, false);
		loading.content = Obj("Content", loading.gameObject, false);
		loading.content.AddComponent<Animation>().AddClip("spin", 1);
		loading.progressLabel = Make<UILabel>("Progress", loading.content);
		loading.progressLabel.gameObject.SetActive(false);
		loading.gameObject.AddComponent<SceneLoader>();
		GameObject geofence = Obj("GeofenceUnlockManager");
		geofence.AddComponent<GeofenceManager>();
		geofence.AddComponent<GeofenceUnlockManager>();
		return loading;
	}
}
