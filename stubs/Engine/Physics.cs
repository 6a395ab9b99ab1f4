// Stand-in for the engine: colliders and ray casts, cameras, lights, meshes, renderers and textures (nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine.Rendering {
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine {
	public class Collider : Component {
		internal bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;

		internal override void OnAdd() {
			MeshFilter mf = GetComponent<MeshFilter>();
			if (mf != null && mf.sharedMesh != null) { Bounds b = mf.sharedMesh.bounds; center = b.center; size = b.size; }
		}

		public Bounds bounds {
			get {
				Vector3 e = size * .5f;
				List<Vector3> pts = new List<Vector3>();
				for (int i = 0; i < 8; i++)
					pts.Add(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return Bounds.Of(pts);
			}
		}

		// Ray against the box in its own space (so rotation and scale apply); a ray starting inside does not hit.
		internal bool Hit(Ray r, out float dist) {
			dist = 0;
			if (size == Vector3.zero) return false;
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(r.origin), d = t.InverseTransformPoint(r.origin + r.direction) - o;
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float lo = center[i] - Math.Abs(size[i]) / 2, hi = center[i] + Math.Abs(size[i]) / 2;
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo || o[i] > hi) return false;
					continue;
				}
				float a = (lo - o[i]) / d[i], b = (hi - o[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
				if (t0 > t1) return false;
			}
			dist = t0;
			return t0 >= 0;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		/// <summary>
		/// Only enabled BoxCollider components on active objects are tested and no layer mask is
		/// taken; hits are returned sorted nearest first, whereas Unity's RaycastAll leaves the
		/// order of its results undefined.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject g in Engine.scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (c is BoxCollider b && b.on && b.Hit(ray, out float d) && d <= maxDistance)
							hits.Add(new RaycastHit { collider = b, distance = d });
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity) {
			RaycastHit[] all = RaycastAll(ray, maxDistance);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
	}

	public static class LayerMask {
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "MoneyShot" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5;
		internal static Camera cached;

		static bool IsMain(Camera c) { return c != null && c.on && !c.go.asset && c.go.activeInHierarchy && c.go.tag == "MainCamera"; }
		public static Camera main {
			get {
				if (!IsMain(cached))
					cached = Engine.scene.SelectMany(g => g.comps).OfType<Camera>().FirstOrDefault(IsMain);
				return cached;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// Always orthographic (the start sets it so).
		public Ray ViewportPointToRay(Vector3 v) {
			Transform t = transform;
			float sx = v.x * 2 - 1, sy = v.y * 2 - 1;
			return new Ray(t.position + t.right * (sx * orthographicSize * aspect) + t.up * (sy * orthographicSize), t.forward);
		}
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(new Vector3(p.x / pixelWidth, p.y / pixelHeight, 0)); }
		public Vector3 WorldToViewportPoint(Vector3 w) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(l.x / (2 * orthographicSize * aspect) + .5f, l.y / (2 * orthographicSize) + .5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
	}

	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour {
		public LightShadows shadows;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
		public Bounds bounds { get { return Bounds.Of(vertices); } }
		internal override Object CloneAsset() {
			Mesh m = (Mesh)base.CloneAsset();
			m.vertices = (Vector3[])vertices.Clone();
			m.colors = (Color[])colors.Clone();
			return m;
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
		internal bool own;
		// As in the engine: the first read of mesh gives this filter its own copy.
		public Mesh mesh {
			get {
				if (!own && sharedMesh != null) { sharedMesh = Instantiate(sharedMesh); own = true; }
				return sharedMesh;
			}
			set { sharedMesh = value; own = true; }
		}
	}

	public class Material : Object {}

	public class Renderer : Component {
		internal bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool receiveShadows = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public Material sharedMaterial;
		// World box around the mesh, following the object's transform.
		public Bounds bounds {
			get {
				MeshFilter mf = GetComponent<MeshFilter>();
				if (mf == null || mf.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
				return Bounds.Of(mf.sharedMesh.vertices.Select(transform.TransformPoint));
			}
		}
	}
	public class MeshRenderer : Renderer {}

	public class Sprite : Object {}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// A real PNG (8-bit RGB) of blank black pixels: nothing is rendered here.
		public byte[] EncodeToPNG() {
			int w = Math.Max(1, width), h = Math.Max(1, height);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] head = new byte[13];
			BigEndian(head, 0, w);
			BigEndian(head, 4, h);
			head[8] = 8;
			head[9] = 2;
			Chunk(png, "IHDR", head);
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(new byte[(w * 3 + 1) * h]);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data) {
			byte[] n = new byte[4], body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			BigEndian(n, 0, data.Length);
			s.Write(n);
			s.Write(body);
			uint c = 0xFFFFFFFF;
			foreach (byte x in body) {
				c ^= x;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			BigEndian(n, 0, (int)~c);
			s.Write(n);
		}
	}

	public static class Gizmos {
		public static Color color;
		/// <summary>
		/// Both Gizmos calls have empty bodies here and draw nothing, unlike Unity, which draws
		/// gizmos in the editor's scene view.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) {}
		public static void DrawRay(Vector3 from, Vector3 direction) {}
	}

	public static class StaticBatchingUtility {
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which combines the meshes under the given root
		/// into static batches.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) {}
	}
}
