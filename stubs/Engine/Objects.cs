// Stand-in for the engine: objects, GameObjects, components, their lifecycle and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute {}

	public class Object {
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool x = Dead(a), y = Dead(b); return x || y ? x && y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal virtual Object CloneAsset() {
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			o.name = name + "(Clone)";
			return o;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Engine.Clone(original, null, false, false, default, default);
		}
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object {
			return (T)Engine.Clone(original, parent, worldPositionStays, false, default, default);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Engine.Clone(original, null, false, true, position, rotation);
		}
		public static void Destroy(Object obj) {
			if (!Dead(obj) && !Engine.pending.Contains(obj)) Engine.pending.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (g is not null) g.keep = true;
		}
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<GameObject> live = Engine.scene.Where(g => g.activeInHierarchy).ToList();
			if (typeof(T) == typeof(GameObject)) return live.Cast<T>().ToArray();
			return live.SelectMany(g => g.comps).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool self = true, asset, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name, params Type[] components) {
			this.name = name;
			asset = Engine.assetMode > 0;
			comps.Add(new Transform { go = this });
			if (!asset) Engine.scene.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t is not null; t = t.par) if (!t.go.self) return false;
				return true;
			}
		}

		public void SetActive(bool value) {
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			Engine.ActiveChanged(this, was);
		}

		internal Component Attach(Type t) {
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			return c;
		}

		public Component AddComponent(Type t) {
			if (t == typeof(RectTransform) || t == typeof(Transform)) {
				if (t == typeof(RectTransform) && !(transform is RectTransform)) transform.Become(new RectTransform());
				return transform;
			}
			Component c = Attach(t);
			c.OnAdd();
			if (c is MonoBehaviour b && !asset && activeInHierarchy) Engine.Wake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) {
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }

		static void Collect<T>(GameObject g, List<T> res, bool inactive, bool one) {
			foreach (Component c in g.comps) if (c is T t) { res.Add(t); if (one) return; }
			foreach (Transform k in g.transform.kids) {
				if (inactive || k.go.self) Collect(k.go, res, inactive, one);
				if (one && res.Count > 0) return;
			}
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> res = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, res, includeInactive, false);
			return res.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			List<T> res = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, res, includeInactive, true);
			return res.Count > 0 ? res[0] : default;
		}
		public T GetComponentInParent<T>(bool includeInactive = false) {
			for (Transform t = transform; t is not null; t = t.par) {
				if (!includeInactive && !t.go.activeInHierarchy) continue;
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		/// <summary>
		/// Only whole names are matched; unlike Unity, a name containing '/' is not followed as a
		/// hierarchy path.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that is not defined just gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		internal virtual void OnAdd() {}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return go.GetComponentInParent<T>(includeInactive); }
	}

	public class Behaviour : Component {
		internal bool on = true;
		public bool enabled {
			get { return on; }
			set { if (on != value) { on = value; if (this is MonoBehaviour b) Engine.Sync(b); } }
		}
		public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started, live;
	}

	// Scene registry, lifecycle messages, copying and destroying.
	internal static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> pending = new List<Object>();
		internal static int assetMode;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static readonly object Skip = new object();

		internal static void Send(MonoBehaviour b, string name, params object[] args) {
			Type t = b.GetType();
			if (!methods.TryGetValue((t, name), out MethodInfo m)) {
				// Only methods returning void are found, so an IEnumerator Start, which Unity runs
				// as a coroutine, is never called here.
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type x = t; x != null && m == null; x = x.BaseType)
					m = x.GetMethods(f).FirstOrDefault(i => i.Name == name && i.GetParameters().Length == args.Length && i.ReturnType == typeof(void));
				methods[(t, name)] = m;
			}
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) {
				EngineHost.exceptions.Add(e.InnerException);
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Sync(MonoBehaviour b) {
			b.live = b.on && b.awoken && !b.destroyed && !b.go.asset && b.go.activeInHierarchy;
		}

		/// <summary>
		/// Activation here only sends Awake and updates which behaviours run; OnEnable and
		/// OnDisable are never sent, unlike Unity.
		/// </summary>
		internal static void Wake(MonoBehaviour b) {
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			Sync(b);
		}

		internal static void Activate(GameObject g) {
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour b && !b.destroyed && g.activeInHierarchy) Wake(b);
			foreach (Transform k in g.transform.kids.ToArray())
				if (k.go.self && k.go.activeInHierarchy) Activate(k.go);
		}

		internal static void Deactivate(GameObject g) {
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour b) Sync(b);
			foreach (Transform k in g.transform.kids.ToArray()) Deactivate(k.go);
		}

		internal static void ActiveChanged(GameObject g, bool was) {
			if (g.asset) return;
			bool now = g.activeInHierarchy;
			if (now && !was) Activate(g);
			else if (!now && was) Deactivate(g);
		}

		internal static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> res = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray())
				foreach (Component c in g.comps) if (c is MonoBehaviour b) res.Add(b);
			return res;
		}

		/// <summary>
		/// No OnDisable or OnDestroy message reaches the destroyed behaviours here, whereas Unity
		/// sends OnDestroy to behaviours that were awoken.
		/// </summary>
		internal static void Kill(Object o) {
			if (o is null || o.destroyed) return;
			if (o is Component c) {
				if (c is Transform) throw new InvalidOperationException("Can't destroy Transform component");
				c.destroyed = true;
				c.go.comps.Remove(c);
				return;
			}
			if (!(o is GameObject g)) { o.destroyed = true; return; }
			Transform[] all = g.GetComponentsInChildren<Transform>(true);
			foreach (Transform t in all) t.go.destroyed = true;
			foreach (Transform t in all)
				foreach (Component k in t.go.comps) k.destroyed = true;
			if (g.transform.par is not null) g.transform.par.kids.Remove(g.transform);
			scene.RemoveAll(x => x.destroyed);
		}

		internal static void FlushDestroys() {
			while (pending.Count > 0) {
				Object[] all = pending.ToArray();
				pending.Clear();
				foreach (Object o in all) Kill(o);
			}
		}

		internal static Object Clone(Object orig, Transform parent, bool stays, bool pose, Vector3 pos, Quaternion rot) {
			if (orig == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = orig as GameObject ?? (orig as Component)?.go;
			if (src is null) return orig.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			int am = assetMode;
			assetMode = 0;
			GameObject copy = CopyTree(src, map, pairs);
			assetMode = am;
			foreach (Component c in pairs) {
				Component n = (Component)map[c];
				foreach (FieldInfo f in Fields(c.GetType())) {
					object v = Map(f.GetValue(c), map);
					if (v != Skip) f.SetValue(n, v);
				}
			}
			copy.name = src.name + "(Clone)";
			if (parent is not null) copy.transform.SetParent(parent, stays);
			if (pose) { copy.transform.position = pos; copy.transform.rotation = rot; }
			if (!copy.asset && copy.activeInHierarchy) Activate(copy);
			return orig is Component ? map[orig] : copy;
		}

		static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map, List<Component> pairs) {
			GameObject g = new GameObject(s.name);
			if (s.transform is RectTransform) g.transform.Become(new RectTransform());
			g.tag = s.tag;
			g.layer = s.layer;
			g.self = s.self;
			Transform st = s.transform, gt = g.transform;
			gt.lp = st.lp;
			gt.lr = st.lr;
			gt.ls = st.ls;
			map[s] = g;
			map[st] = gt;
			pairs.Add(st);
			foreach (Component c in s.comps)
				if (!(c is Transform)) { map[c] = g.Attach(c.GetType()); pairs.Add(c); }
			foreach (Transform k in st.kids) {
				Transform kt = CopyTree(k.go, map, pairs).transform;
				kt.par = gt;
				gt.kids.Add(kt);
			}
			return g;
		}

		static FieldInfo[] Fields(Type t) {
			if (!fields.TryGetValue(t, out FieldInfo[] res)) {
				List<FieldInfo> l = new List<FieldInfo>();
				for (Type x = t; x != typeof(Component) && x != typeof(Transform); x = x.BaseType)
					l.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))));
				fields[t] = res = l.ToArray();
			}
			return res;
		}

		static bool Plain(Type t) { return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t); }

		// Serialized values are copied; references into the copied tree go to the copies; other classes are left fresh.
		static object Map(object v, Dictionary<Object, Object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is UnityEvent e) return e.Copy();
			Type t = v.GetType();
			if (v is Array a && Plain(t.GetElementType())) {
				Array r = (Array)a.Clone();
				for (int i = 0; i < r.Length; i++) r.SetValue(Map(a.GetValue(i), map), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Plain(t.GetGenericArguments()[0])) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) l.Add(Map(x, map));
				return l;
			}
			// Fields holding other class instances, or arrays and lists of them, keep the copy's
			// own initial value. Unity instead also copies [Serializable] classes nested in a
			// component.
			return Skip;
		}
	}

	// What the start (host) drives: frames, pause, reset, and the building of the main scene.
	public static class EngineHost {
		public static readonly List<Exception> exceptions = new List<Exception>();
		public static Action buildScene;
		internal static bool loadScene;

		public static void Frame(float seconds) {
			if (loadScene) {
				// A scene load: all but the objects kept on load go, and the main scene is built anew.
				loadScene = false;
				foreach (GameObject g in Engine.scene.ToArray()) if (g.transform.par is null && !g.keep) Engine.Kill(g);
				buildScene();
			}
			Time.Advance(seconds);
			Input.BeginFrame();
			for (bool again = true; again;) {
				again = false;
				foreach (MonoBehaviour b in Engine.Behaviours())
					if (!b.started && b.live && !b.destroyed) { b.started = again = true; Engine.Send(b, "Start"); }
			}
			// Only Start, Update and LateUpdate are sent each frame; FixedUpdate never runs here,
			// unlike in Unity.
			foreach (MonoBehaviour b in Engine.Behaviours()) if (b.started && b.live && !b.destroyed) Engine.Send(b, "Update");
			foreach (MonoBehaviour b in Engine.Behaviours()) if (b.started && b.live && !b.destroyed) Engine.Send(b, "LateUpdate");
			Engine.FlushDestroys();
			Input.EndFrame();
		}

		public static void Pause(bool paused) {
			foreach (MonoBehaviour b in Engine.Behaviours()) if (b.live && !b.destroyed) Engine.Send(b, "OnApplicationPause", paused);
		}

		public static void Reset() {
			foreach (GameObject g in Engine.scene) {
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			Engine.scene.Clear();
			Engine.pending.Clear();
			loadScene = false;
			Input.Clear();
			Time.Reset();
			Camera.cached = null;
			Application.quitRequested = false;
			Application.openedURLs.Clear();
			Resources.ClearCache();
			UnityEngine.EventSystems.EventSystem.current = null;
			exceptions.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>
	/// LoadScene ignores the build index and always rebuilds the one main scene through buildScene,
	/// whereas Unity loads the scene with that index.
	/// </summary>
	public static class SceneManager {
		// Loads at the next frame, as the engine does.
		public static void LoadScene(int sceneBuildIndex) { EngineHost.loadScene = true; }
	}
}
