// Stand-in for the Unity engine (UnityEngine): Transform, Camera, colliders, renderers, audio, assets and Physics. Nothing is drawn; see README.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		internal Vector3 lossyScale => p == null ? ls : Vector3.Scale(p.lossyScale, ls);
		public Vector3 position { get => p == null ? lp : p.position + p.rotation * Vector3.Scale(p.lossyScale, lp); set => lp = p == null ? value : p.InverseTransformPoint(value); }
		public Quaternion rotation { get => p == null ? lr : p.rotation * lr; set => lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Transform parent {
			get => p;
			set {
				for (var x = value; x != null; x = x.p) if ((object)x == this) return;
				Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
				p?.kids.Remove(this); p = value; p?.kids.Add(this);
				position = wp; rotation = wr; ls = p == null ? ws : Div(ws, p.lossyScale);
			}
		}
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		public Vector3 InverseTransformPoint(Vector3 v) => Div(Quaternion.Inverse(rotation) * (v - position), lossyScale);
		public void Rotate(float x, float y, float z) => lr = lr * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);
		public void Translate(Vector3 v) => position = position + rotation * v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public IEnumerator GetEnumerator() => kids.FindAll(k => !k.dead).GetEnumerator();
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public static Camera main {
			get {
				foreach (var g in World.objects)
					if (!g.dead && g.tag == "MainCamera") foreach (var c in g.comps) if (c is Camera k && !k.dead && k.enabled) return k;
				return null;
			}
		}
		/// <summary>
		/// Every camera is treated as orthographic here. The screen centre maps to the camera
		/// position, orthographicSize world units cover half the screen height, and s.z is only
		/// added along the camera's own z axis. For example, at height 768 with size 5, k is 5/384
		/// units per pixel. Unity uses a perspective projection for a camera that is not
		/// orthographic, and there s.z is the distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			float h = Screen.height / 2f, k = orthographicSize / h;
			return transform.position + transform.rotation * new Vector3((s.x - Screen.width / 2f) * k, (s.y - h) * k, s.z);
		}
		public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public Vector3 center;
		internal bool Live => enabled && !dead && !go.dead && !go.asset;
		internal Vector3 WorldCenter => transform.position + Vector3.Scale(transform.lossyScale, center);
		internal virtual float Hit(Ray r) => -1;
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = default;
			float t = Live ? Hit(ray) : -1;
			if (t < 0 || t > maxDistance) return false;
			hit = new RaycastHit { distance = t, collider = this };
			return true;
		}
		internal override void CopyFrom(Component src) { var c = (Collider)src; enabled = c.enabled; center = c.center; }
		// Overlap of two colliders' bounds (boxes are axis aligned; rotation is ignored).
		internal static bool Overlap(Collider a, Collider b) {
			if (a is SphereCollider sa && b is SphereCollider sb) { float r = sa.R + sb.R; return (sa.WorldCenter - sb.WorldCenter).sqrMagnitude <= r * r; }
			if (a is BoxCollider ba && b is BoxCollider bb) {
				ba.Bounds(out var n1, out var x1); bb.Bounds(out var n2, out var x2);
				return n1.x <= x2.x && n2.x <= x1.x && n1.y <= x2.y && n2.y <= x1.y && n1.z <= x2.z && n2.z <= x1.z;
			}
			var s = a as SphereCollider ?? b as SphereCollider; var bx = a as BoxCollider ?? b as BoxCollider;
			if (s == null || bx == null) return false;
			bx.Bounds(out var mn, out var mx); Vector3 c = s.WorldCenter;
			var q = new Vector3(Mathf.Clamp(c.x, mn.x, mx.x), Mathf.Clamp(c.y, mn.y, mx.y), Mathf.Clamp(c.z, mn.z, mx.z));
			return (q - c).sqrMagnitude <= s.R * s.R;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 c = WorldCenter, e = Vector3.Scale(transform.lossyScale, size) / 2;
			e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
			min = c - e; max = c + e;
		}
		internal override float Hit(Ray r) {
			Bounds(out var mn, out var mx);
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = i == 0 ? r.origin.x : i == 1 ? r.origin.y : r.origin.z, d = i == 0 ? r.direction.x : i == 1 ? r.direction.y : r.direction.z;
				float lo = i == 0 ? mn.x : i == 1 ? mn.y : mn.z, hi = i == 0 ? mx.x : i == 1 ? mx.y : mx.z;
				if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return -1; continue; }
				float a = (lo - o) / d, b = (hi - o) / d;
				t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
			}
			return t0 <= t1 && t0 >= 0 ? t0 : -1;
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal float R { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override float Hit(Ray r) {
			Vector3 m = r.origin - WorldCenter;
			float b = Vector3.Dot(m, r.direction), c = m.sqrMagnitude - R * R, disc = b * b - c;
			if (c <= 0 || disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Cast(ray, out hitInfo, distance, ~(1 << 2));
		public static bool Raycast(Ray ray, float distance, int layerMask) => Cast(ray, out _, distance, layerMask);
		static bool Cast(Ray ray, out RaycastHit best, float distance, int mask) {
			best = default; bool any = false;
			foreach (var g in World.objects) {
				if (g.dead || (mask & (1 << g.layer)) == 0) continue;
				foreach (var c in g.comps)
					if (c is Collider k && k.Raycast(ray, out var h, distance) && (!any || h.distance < best.distance)) { best = h; any = true; }
			}
			return any;
		}
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		Material mat;
		public Material material { get => mat ??= new Material(); set => mat = value; }
		internal override void CopyFrom(Component src) { var r = (Renderer)src; enabled = r.enabled; mat = r.mat == null ? null : new Material(r.mat); }
	}

	public class LineRenderer : Renderer {
		int count;
		public void SetVertexCount(int count) => this.count = count;
		/// <summary>
		/// Only the index is checked and the position is never stored, whereas Unity's LineRenderer
		/// keeps each vertex set this way.
		/// </summary>
		public void SetPosition(int index, Vector3 position) {
			if (index < 0 || index >= count) Console.Error.WriteLine("LineRenderer.SetPosition index out of bounds!");
		}
		internal override void CopyFrom(Component src) { base.CopyFrom(src); count = ((LineRenderer)src).count; }
	}

	public class Material : Object {
		public Color color = Color.white;
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; floats = new Dictionary<string, float>(source.floats); }
		public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
		public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var v) ? v : 0;
	}

	public class TextMesh : Component {
		public string text = "";
		public Font font;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		double endsAt = -1;
		public bool isPlaying => clip != null && World.real < endsAt;
		/// <summary>
		/// No sound is made: Play only records when the clip would end in unscaled time, from its
		/// length alone, so pitch and volume are ignored. In Unity, a pitch other than 1 changes
		/// how long the clip plays.
		/// </summary>
		public void Play() => endsAt = clip == null ? -1 : World.real + clip.length;
	}

	public class AudioListener : Behaviour { public static float volume = 1; }
	public class AudioClip : Object { public float length; }
	public class Font : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { public string text = ""; }

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void RecalculateNormals() {
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 n = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				normals[a] += n; normals[b] += n; normals[c] += n;
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
		}
	}
}
