// Stand-in for the engine: Resources.Load reading view files (JSON) under Resources.Root, with blank placeholders for art.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Resources {
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(), prefabs = new Dictionary<string, Object>();
		static List<KeyValuePair<Regex, string>> aliases;
		static Dictionary<string, Type> types;

		/// <summary>
		/// A path with no view file and no alias gives a blank placeholder (a sprite, material or
		/// box model) instead of null as in Unity, and every result is cached per path.
		/// </summary>
		public static Object Load(string path) {
			if (prefabs.TryGetValue(path, out Object o) || cache.TryGetValue(path, out o)) return o;
			string name = Path.GetFileName(path), file = Path.Combine(Root, path + ".json");
			if (File.Exists(file)) o = LoadView(file, null, name);
			else {
				string target = Alias(path);
				o = target != null ? LoadView(Path.Combine(Root, target + ".json"), name, name) : Blank(path, name);
			}
			return cache[path] = o;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		// A scene object becomes the asset at path: it leaves the scene with no lifecycle calls.
		public static void AddPrefab(string path, GameObject root) {
			Transform rt = root.transform;
			if (rt.par is not null) { rt.par.kids.Remove(rt); rt.par = null; }
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) t.go.asset = true;
			root.self = true;
			Engine.scene.RemoveAll(g => g.asset);
			prefabs[path] = root;
		}
		/// <summary>
		/// Empty body here: nothing is unloaded and no operation is returned, unlike Unity.
		/// </summary>
		public static void UnloadUnusedAssets() {}
		internal static void ClearCache() { cache.Clear(); aliases = null; }

		static string Alias(string path) {
			if (aliases == null) {
				string f = Path.Combine(Root, "aliases.json");
				aliases = File.Exists(f)
					? JObject.Parse(File.ReadAllText(f)).Properties().Select(p => new KeyValuePair<Regex, string>(new Regex("^(?:" + p.Name + ")$"), (string)p.Value)).ToList()
					: new List<KeyValuePair<Regex, string>>();
			}
			return aliases.FirstOrDefault(a => a.Key.IsMatch(path)).Value;
		}

		static Object Blank(string path, string name) {
			if (path.StartsWith("Sprites/")) return new Sprite { name = name };
			if (path.StartsWith("Materials/")) return new Material { name = name };
			uint hash = 2166136261;
			foreach (char c in name) hash = (hash ^ c) * 16777619;
			float h = 6 + hash % 35;
			Engine.assetMode++;
			try {
				GameObject g = new GameObject(name), m = new GameObject("model");
				m.transform.SetParent(g.transform, false);
				Mesh mesh = new Mesh { name = name };
				mesh.vertices = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) == 0 ? -5 : 5, (i & 2) == 0 ? 0 : h, (i & 4) == 0 ? -5 : 5)).ToArray();
				m.AddComponent<MeshFilter>().sharedMesh = mesh;
				m.AddComponent<MeshRenderer>();
				m.AddComponent<BoxCollider>();
				return g;
			} finally { Engine.assetMode--; }
		}

		// One JSON object per GameObject: name, active, components, children.
		static GameObject LoadView(string file, string forceName, string name) {
			JObject j = JObject.Parse(File.ReadAllText(file));
			List<(Component, JObject)> sets = new List<(Component, JObject)>();
			Engine.assetMode++;
			try {
				GameObject root = Build(j, null, sets);
				root.name = forceName ?? (string)j["name"] ?? name;
				foreach ((Component c, JObject e) in sets)
					foreach (JProperty p in e.Properties())
						if (p.Name != "type") Set(c, p.Name, p.Value, root, file);
				return root;
			} finally { Engine.assetMode--; }
		}

		static GameObject Build(JObject j, Transform parent, List<(Component, JObject)> sets) {
			GameObject g = new GameObject((string)j["name"] ?? "GameObject");
			JArray comps = j["components"] as JArray ?? new JArray();
			if (comps.Any(c => (string)c["type"] == "RectTransform")) g.AddComponent<RectTransform>();
			if (parent is not null) g.transform.SetParent(parent, false);
			if (j["active"] != null) g.self = (bool)j["active"];
			foreach (JObject e in comps) {
				Type t = FindType((string)e["type"]);
				sets.Add((typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t), e));
			}
			foreach (JObject k in (j["children"] as JArray ?? new JArray()).Cast<JObject>()) Build(k, g.transform, sets);
			return g;
		}

		static Type FindType(string name) {
			for (int pass = 0; pass < 2; pass++) {
				if (types == null || pass == 1) {
					try { Assembly.Load("Assembly-CSharp"); } catch (Exception) {}
					types = new Dictionary<string, Type>();
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
						Type[] all;
						try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
						foreach (Type t in all) if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) types.TryAdd(t.Name, t);
					}
				}
				if (types.TryGetValue(name, out Type found)) return found;
			}
			throw new Exception("view: unknown component type " + name);
		}

		static void Set(object target, string key, JToken v, GameObject root, string file) {
			if (target is Button b && key == "onClick") { b.onClick.methodName = (string)v; return; }
			Type t = target.GetType();
			const BindingFlags pub = BindingFlags.Public | BindingFlags.Instance;
			FieldInfo f = t.GetField(key, pub);
			PropertyInfo p = f == null ? t.GetProperty(key, pub) : null;
			if (f == null && (p == null || !p.CanWrite)) {
				p = null;
				for (Type x = t; x != null && f == null; x = x.BaseType)
					f = x.GetField(key, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			}
			if (f == null && p == null) throw new Exception("view " + file + ": " + t.Name + " has no member " + key);
			object val = Conv(v, f?.FieldType ?? p.PropertyType, root);
			if (f != null) f.SetValue(target, val); else p.SetValue(target, val);
		}

		static float[] Floats(JToken v) { return v.Select(x => (float)x).ToArray(); }

		static object Conv(JToken v, Type t, GameObject root) {
			if (v.Type == JTokenType.Null) return null;
			if (t == typeof(Vector2)) { float[] a = Floats(v); return new Vector2(a[0], a[1]); }
			if (t == typeof(Vector3)) { float[] a = Floats(v); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
			if (t == typeof(Color)) {
				string s = ((string)v).TrimStart('#');
				Func<int, float> c = i => i + 2 <= s.Length ? int.Parse(s.Substring(i, 2), NumberStyles.HexNumber) / 255f : 1;
				return new Color(c(0), c(2), c(4), c(6));
			}
			if (typeof(Object).IsAssignableFrom(t)) {
				string s = (string)v;
				Object o = s.StartsWith("res:") ? Load(s.Substring(4)) : s == "" ? root : root.transform.Find(s)?.go;
				if (o == null) throw new Exception("view: no object at path '" + s + "' in " + root.name);
				if (o is GameObject g && typeof(Component).IsAssignableFrom(t)) o = g.GetComponent(t) ?? throw new Exception("view: " + s + " has no " + t.Name);
				return o;
			}
			return v.ToObject(t);
		}
	}
}
