// Stand-in for the Unity engine's built-in components: camera, renderer, colliders, animation,
// audio, and the clip and texture assets. They keep state only; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera mainCamera {
			get {
				foreach (GameObject go in Scene.objects) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
				}
				return null;
			}
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 extents;
	}

	/// <summary>Plays clips that the host gives it; a clip plays for its length in game time.</summary>
	public class Animation : Behaviour {
		Dictionary<string, float> clips = new Dictionary<string, float>(); // shared with copies, as clips are assets
		string defaultClip;
		string playing;
		float startTime;

		/// <summary>Host side: a clip of that length; the first one added is the default.</summary>
		public void AddClip(string clipName, float length) {
			clips[clipName] = length;
			if (defaultClip == null) defaultClip = clipName;
		}

		public bool Play() { return defaultClip != null && Play(defaultClip); }
		public bool Play(string animation) {
			if (!clips.ContainsKey(animation)) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			startTime = Time.time;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { playing = null; }

		public bool isPlaying { get { return playing != null && IsPlaying(playing); } }
		public bool IsPlaying(string animation) {
			return playing == animation && animation != null && Time.time < startTime + clips[animation] - 1e-4f;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class Texture : Object {
		public Texture(int width, int height) { this.width = width; this.height = height; }
		public int width { get; private set; }
		public int height { get; private set; }
	}
}
