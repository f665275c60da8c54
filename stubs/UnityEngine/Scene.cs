// Stand-in for the Unity engine's player loop: script lifecycle, messages, coroutines, destroys
// and level loads. Internal; the host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	internal static class Scene {
		internal static readonly object NoArg = new object();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<string, bool>> levelQueue = new List<KeyValuePair<string, bool>>();
		internal static readonly List<string> levelNames = new List<string>();
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>Above 0 while the host builds a level: Awake and OnEnable wait until it is built.</summary>
		internal static int loading;

		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		// ---- objects

		internal static List<GameObject> Hierarchy(GameObject root, bool includeInactive) {
			var list = new List<GameObject>();
			AddHierarchy(root, includeInactive, list);
			return list;
		}
		static void AddHierarchy(GameObject go, bool includeInactive, List<GameObject> list) {
			if (!includeInactive && !go.activeInHierarchy) return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) AddHierarchy(child.gameObject, includeInactive, list);
		}

		internal static List<MonoBehaviour> Behaviours(GameObject root, bool includeInactive) {
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Hierarchy(root, includeInactive))
				foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static List<MonoBehaviour> AllBehaviours() {
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		// ---- lifecycle

		/// <summary>Awake once the object is active, then OnEnable while the script is enabled.</summary>
		internal static void Wake(MonoBehaviour b) {
			if (loading > 0 || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awakened) {
				b.awakened = true;
				Message(b, "Awake", NoArg);
			}
			if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) {
				b.live = true;
				Message(b, "OnEnable", NoArg);
			}
		}

		internal static void WakeAll() {
			if (loading > 0) return;
			foreach (MonoBehaviour b in AllBehaviours()) Wake(b);
		}

		/// <summary>OnDisable; an object going inactive also loses its coroutines.</summary>
		internal static void Sleep(MonoBehaviour b, bool stopCoroutines) {
			if (stopCoroutines)
				foreach (Coroutine c in coroutines.ToArray()) if (c.owner == b) Stop(c);
			if (!b.live) return;
			b.live = false;
			Message(b, "OnDisable", NoArg);
		}

		internal static void DestroyNow(Object obj) {
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is MonoBehaviour) Retire((MonoBehaviour)c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> all = Hierarchy(go, true);
			foreach (MonoBehaviour b in Behaviours(go, true)) Retire(b);
			foreach (GameObject g in all) {
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static bool tearingDown;

		/// <summary>OnDisable, then OnDestroy; on teardown a script's failure doesn't keep the others from theirs.</summary>
		static void Retire(MonoBehaviour b) {
			try {
				Sleep(b, true);
				if (b.awakened) Message(b, "OnDestroy", NoArg);
			} catch (Exception e) {
				if (!tearingDown) throw;
				Debug.LogWarning("Teardown: " + e.Message);
			}
		}

		// ---- messages

		internal static MethodInfo[] Methods(Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
			return methods[key] = list.ToArray();
		}

		/// <summary>The most derived method of that name, taking one argument or none.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArgument) {
			foreach (MethodInfo m in Methods(type, name))
				if ((m.GetParameters().Length == 1) == withArgument) return m;
			return null;
		}

		internal static object Invoke(MonoBehaviour b, MethodInfo m, object[] args) {
			try {
				return m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>Calls a script's method with or without the argument; an IEnumerator one runs as a coroutine.</summary>
		internal static bool Message(MonoBehaviour b, string name, object arg) {
			MethodInfo[] found = Methods(b.GetType(), name);
			if (found.Length == 0) return false;
			MethodInfo m = null;
			object[] args = null;
			foreach (MethodInfo candidate in found) {
				ParameterInfo[] ps = candidate.GetParameters();
				if (ps.Length == 1 && arg != NoArg && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) {
					m = candidate; args = new object[] { arg }; break;
				}
				if (ps.Length == 1 && arg == NoArg && ps[0].HasDefaultValue) {
					m = candidate; args = new object[] { ps[0].DefaultValue }; break;
				}
				if (ps.Length == 0 && m == null) m = candidate;
			}
			if (m == null) return false;
			// An exception from the script leaves this call and the whole frame step, where Unity
			// logs it and goes on with the other scripts.
			object result = Invoke(b, m, args);
			if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			return true;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			if (owner.destroyed || !owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c) {
			while (!c.done) {
				bool more;
				// A coroutine that throws is stopped, and the exception passes up to whatever
				// resumed it. Unity logs it instead.
				try { more = c.routine.MoveNext(); } catch { Stop(c); throw; }
				if (!more) { Finish(c); return; }
				object y = c.routine.Current;
				Coroutine child = y as Coroutine;
				if (child != null && child.done) continue;
				if (child != null) child.waiters.Add(c);
				c.waitingOn = y;
				c.yieldFrame = Time.frameCount;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null) c.resumeTime = Time.time + wait.seconds;
				return;
			}
		}

		internal static void Stop(Coroutine c) {
			c.done = true;
			coroutines.Remove(c);
		}

		static void Finish(Coroutine c) {
			Stop(c);
			foreach (Coroutine waiter in c.waiters) if (!waiter.done) Advance(waiter);
		}

		/// <summary>After Update: those waiting a frame or their seconds; at the end of the frame: WaitForEndOfFrame.</summary>
		static void ResumeCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || c.waitingOn is Coroutine || (c.waitingOn is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && (c.yieldFrame >= Time.frameCount || (c.waitingOn is WaitForSeconds && Time.time < c.resumeTime - 1e-4f))) continue;
				Advance(c);
			}
		}

		// ---- the frame

		internal static void Step() {
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Screen.Turn();
			foreach (MonoBehaviour b in AllBehaviours())
				if (b.live && !b.started && !b.destroyed) { b.started = true; Message(b, "Start", NoArg); }
			foreach (MonoBehaviour b in AllBehaviours())
				if (b.live && b.started && !b.destroyed) Message(b, "Update", NoArg);
			ResumeCoroutines(false);
			foreach (MonoBehaviour b in AllBehaviours())
				if (b.live && b.started && !b.destroyed) Message(b, "LateUpdate", NoArg);
			ResumeCoroutines(true);
			Input.keysDown.Clear();
			Object[] doomed = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			LoadQueuedLevels();
		}

		/// <summary>Runs the host's builder for the level with Awake held until it is done.</summary>
		internal static void Build(Action build) {
			loading++;
			try { build(); } finally { loading--; }
			WakeAll();
		}

		static void LoadQueuedLevels() {
			while (levelQueue.Count > 0) {
				string name = levelQueue[0].Key;
				bool additive = levelQueue[0].Value;
				levelQueue.RemoveAt(0);
				if (!additive) {
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
					Application.loadedLevelName = name;
				}
				Action build;
				// An unregistered level that isn't additive has already had the scene cleared
				// above. Unity logs an error and leaves the current level in place.
				if (levels.TryGetValue(name, out build)) Build(build);
				else Debug.LogWarning("Level '" + name + "' has no builder: it loads empty");
				if (!additive)
					foreach (GameObject go in objects.ToArray())
						go.SendMessage("OnLevelWasLoaded", levelNames.IndexOf(name), SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Clear() {
			tearingDown = true;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			tearingDown = false;
			objects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			levelQueue.Clear();
			levelNames.Clear();
			levels.Clear();
			loading = 0;
		}

		// ---- copies (Instantiate)

		internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.activeFlag = src.activeFlag;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>The serialized fields (public or [SerializeField]; all of the engine's own), remapped into the copy.</summary>
		internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && t.Assembly != typeof(Object).Assembly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			// Only engine objects and arrays of them are remapped or copied. Other values, lists,
			// dictionaries and arrays of other types are shared by the original and the copy.
			// Unity gives the copy its own serialized lists and arrays and doesn't copy
			// unserializable types such as dictionaries.
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}
	}
}
