// Stand-in for the Unity engine (Unity 4 API): objects, game objects, components and behaviours.
// A plain stand-in that lets the app's scripts run on .NET: no rendering, no physics. The frame
// loop, coroutines and level loading are in Scene.cs; the host side is Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string mName;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Scene.pendingDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) {
			Component c = target as Component;
			GameObject go = c != null ? c.gameObject : (GameObject)target;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keepOnLoad = true;
		}

		/// <summary>Copies the hierarchy with its components; references inside it point at the copies.</summary>
		public static Object Instantiate(Object original) {
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			Scene.loading++;
			try {
				copy = Scene.Clone(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Value is Component) Scene.CopyFields((Component)pair.Key, (Component)pair.Value, map);
			} finally { Scene.loading--; }
			Scene.WakeAll();
			return comp != null ? map[comp] : copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool keepOnLoad;
		readonly Transform mTransform;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			mTransform = new Transform();
			Attach(mTransform);
			Scene.objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy {
			get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Sends OnEnable/OnDisable down the hierarchy; deactivation stops its coroutines.</summary>
		public void SetActive(bool value) {
			if (value == activeFlag) return;
			if (!value) {
				foreach (MonoBehaviour b in Scene.Behaviours(this, false)) Scene.Sleep(b, true);
				activeFlag = false;
			} else {
				activeFlag = true;
				foreach (MonoBehaviour b in Scene.Behaviours(this, false)) Scene.Wake(b);
			}
		}

		void Attach(Component c) { c.go = this; components.Add(c); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour) Scene.Wake((MonoBehaviour)c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		/// <summary>Active objects only, this one first.</summary>
		public T GetComponentInChildren<T>() where T : Component {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component {
			var found = new List<T>();
			foreach (GameObject go in Scene.Hierarchy(this, false))
				foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add((T)c);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, Scene.NoArg, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, Scene.NoArg, options); }

		/// <summary>Calls the method on every script of an active object, whatever its visibility.</summary>
		void Send(string methodName, object value, SendMessageOptions options) {
			// A destroyed object ignores the message here, where Unity throws a
			// MissingReferenceException. An inactive object gets nothing in both.
			if (destroyed || !activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Scene.Message((MonoBehaviour)c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>The first active object with this name.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Scene.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Animation animation { get { return go.animation; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		bool mEnabled = true;

		public bool enabled {
			get { return mEnabled; }
			set {
				if (value == mEnabled) return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null) return;
				if (value) Scene.Wake(mb); else Scene.Sleep(mb, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awakened, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine, null); }

		/// <summary>Started by name, so StopCoroutine(name) can stop it.</summary>
		public Coroutine StartCoroutine(string methodName) {
			// If the name has no matching parameterless method, a null method reaches Invoke and
			// this throws. Unity only logs that the coroutine couldn't be started.
			return Scene.StartCoroutine(this, (IEnumerator)Scene.Invoke(this, Scene.FindMethod(GetType(), methodName, false), null), methodName);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Scene.FindMethod(GetType(), methodName, true);
			return Scene.StartCoroutine(this, (IEnumerator)Scene.Invoke(this, m, new object[] { value }), methodName);
		}

		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Scene.coroutines.ToArray())
				if (c.owner == this && c.name == methodName) Scene.Stop(c);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>World position: the parents' offsets added up (rotation and scale left aside).</summary>
		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		/// <summary>Keeps the world position, as the engine does.</summary>
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 world = position;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object waitingOn;
		internal int yieldFrame;
		internal float resumeTime;
		internal bool done;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
