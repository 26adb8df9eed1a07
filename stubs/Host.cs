// Stand-in for the Unity engine (UnityEngine): the Host (build scenes and prefabs, step frames, feed input) and the frame loop behind it. Nothing is drawn; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static float FrameLength = 1f / 30f;
		public static Action<string> OnLoadLevel;
		public static string LoadedLevel { get; internal set; }
		public static bool QuitRequested { get; internal set; }

		public static void Reset(int seed = 0) {
			foreach (var g in World.objects) World.Kill(g, false);
			foreach (var g in World.assets) World.Kill(g, false);
			World.objects.Clear(); World.assets.Clear(); World.behaviours.Clear(); World.pendingAwake.Clear();
			World.cos.Clear(); World.toDestroy.Clear(); World.delayed.Clear(); World.contacts.Clear();
			World.mode = 0; World.time = World.real = 0; World.pendingLevel = null; World.quitPending = false;
			PlayerPrefs.DeleteAll(); Input.Reset();
			Time.timeScale = 1; Time.deltaTime = 0; Time.frameCount = 0;
			AudioListener.volume = 1; GUI.depth = 0; Screen.sleepTimeout = SleepTimeout.SystemSetting;
			SetScreen(1024, 768);
			OnLoadLevel = null; LoadedLevel = null; QuitRequested = false;
			Random.rng = new System.Random(seed);
		}

		public static void Scene(Action build) {
			int mode = World.mode; var pending = World.pendingAwake;
			World.mode = 1; World.pendingAwake = new List<MonoBehaviour>();
			var mine = World.pendingAwake;
			try { build(); } finally { World.mode = mode; World.pendingAwake = pending; }
			foreach (var b in mine) if (World.Live(b)) World.Awake(b);
		}

		public static GameObject Prefab(Func<GameObject> build) {
			int mode = World.mode; World.mode = 2;
			try { return build(); } finally { World.mode = mode; }
		}

		public static void Step() {
			Input.Frame();
			World.real += FrameLength;
			Time.deltaTime = FrameLength * Time.timeScale;
			World.time += Time.deltaTime;
			Time.frameCount++;
			var bs = World.behaviours.ToArray();
			foreach (var b in bs) if (World.Live(b) && b.enabled && !b.started) { b.started = true; World.Safe(() => World.Call(b, "Start")); }
			void Each(string message) { foreach (var b in bs) if (World.Live(b) && b.enabled && b.started) World.Safe(() => World.Call(b, message)); }
			Each("Update");
			foreach (var c in World.cos.ToArray()) {
				if (!c.done && !World.Live(c.owner)) c.done = true;
				if (!c.done && World.Ready(c)) World.Safe(() => World.Advance(c));
			}
			// OnGUI is sent once per frame here, after LateUpdate, while Unity can call it several
			// times per frame, once for each GUI event such as layout and repaint.
			Each("LateUpdate"); Each("OnGUI");
			World.Triggers();
			World.delayed.RemoveAll(d => { if (World.time + 1e-5 < d.at) return false; World.toDestroy.Add(d.obj); return true; });
			World.Flush();
			if (World.pendingLevel != null) {
				string level = World.pendingLevel;
				foreach (var g in World.objects) if (g.transform.p == null && !g.keep) World.toDestroy.Add(g);
				World.Flush();
				World.pendingLevel = null; LoadedLevel = level;
				OnLoadLevel?.Invoke(level);
			}
			if (World.quitPending) {
				World.quitPending = false;
				foreach (var b in World.behaviours.ToArray()) if (World.Live(b)) World.Call(b, "OnApplicationQuit");
				World.toDestroy.AddRange(World.objects);
				World.Flush();
				QuitRequested = true;
			}
		}

		public static void Run(float seconds) {
			double done = 0;
			while (done < seconds - 1e-5 && !QuitRequested) { done += Time.timeScale > 0 ? FrameLength * Time.timeScale : FrameLength; Step(); }
		}

		public static void Mouse(float x, float y) => Input.SetMouse(x, y);
		public static void MouseButton(bool held) => Input.SetButton(held);
		public static void Click(float x, float y) { Mouse(x, y); MouseButton(true); Step(); MouseButton(false); Step(); }
		public static void Axis(string name, float value) => Input.SetAxis(name, value);
		public static void Touches(params Touch[] touches) => Input.SetTouches(touches);
		public static void Key(KeyCode key, bool held) => Input.SetKey(key, held);
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static Vector3 WorldToScreen(Camera cam, Vector3 world) {
			Vector3 l = Quaternion.Inverse(cam.transform.rotation) * (world - cam.transform.position);
			float h = Screen.height / 2f, k = h / cam.orthographicSize;
			return new Vector3(l.x * k + Screen.width / 2f, l.y * k + h, l.z);
		}
		public static void ClickWorld(Camera cam, Vector3 world) { var s = WorldToScreen(cam, world); Click(s.x, s.y); }
	}

	// The engine's bookkeeping: live objects, behaviours, coroutines, pending destroys.
	static class World {
		internal static int mode; // 0 play, 1 building a scene (Awake waits), 2 building a prefab (asset)
		internal static List<GameObject> objects = new List<GameObject>(), assets = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), pendingAwake = new List<MonoBehaviour>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<(Object obj, double at)> delayed = new List<(Object, double)>();
		internal static HashSet<long> contacts = new HashSet<long>();
		internal static double time, real;
		internal static string pendingLevel;
		internal static bool quitPending;
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static bool Live(Component c) => c != null && !c.dead && !c.go.dead;

		internal static MethodInfo Find(Type type, string name, int arity) {
			var key = (type, name, arity);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && !mi.ContainsGenericParameters && mi.GetParameters().Length == arity) { m = mi; break; }
			return methods[key] = m;
		}

		static bool Invoke(MonoBehaviour b, MethodInfo m, object[] args) {
			if (m == null) return false;
			if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) b.StartCoroutine(e);
			return true;
		}
		// As in Unity, an exception in a message or coroutine is logged and the frame goes on.
		internal static void Safe(Action a) {
			try { a(); } catch (Exception e) { Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		}
		internal static void Call(MonoBehaviour b, string name) => Invoke(b, Find(b.GetType(), name, 0), null);
		internal static void Awake(MonoBehaviour b) { b.awoken = true; Call(b, "Awake"); }

		internal static void Added(Component c) {
			if (c.go.asset || !(c is MonoBehaviour b)) return;
			behaviours.Add(b);
			if (mode == 1) pendingAwake.Add(b); else Awake(b);
		}

		internal static void Send(GameObject g, string name, bool hasArg, object arg, SendMessageOptions options) {
			bool any = false;
			foreach (var c in g.comps.ToArray()) {
				if (!(c is MonoBehaviour b) || b.dead) continue;
				var m = hasArg ? Find(b.GetType(), name, 1) : null;
				any |= m != null ? Invoke(b, m, new[] { arg }) : Invoke(b, Find(b.GetType(), name, 0), null);
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCo(MonoBehaviour owner, IEnumerator routine, string name) {
			var c = new Coroutine { owner = owner, name = name };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			cos.Add(c);
			Advance(c);
			return c;
		}

		internal static void Advance(Coroutine c) {
			try {
				while (!c.done) {
					var e = c.stack.Peek();
					if (!e.MoveNext()) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
					if (e.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
					c.wait = e.Current; c.frame = Time.frameCount;
					if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
					return;
				}
			} catch { c.done = true; throw; }
		}

		internal static bool Ready(Coroutine c) =>
			c.wait is Coroutine o ? o.done : c.wait is WaitForSeconds ? time + 1e-5 >= c.until : Time.frameCount > c.frame;

		/// <summary>
		/// Any two live colliders on different objects whose bounds overlap count as touching,
		/// checked once per frame after OnGUI, and only the first frame of a contact sends
		/// OnTriggerEnter to both sides. Unity instead needs a trigger collider and a Rigidbody,
		/// runs the check in its physics step before Update, and also sends OnTriggerStay and
		/// OnTriggerExit.
		/// </summary>
		internal static void Triggers() {
			var cols = new List<Collider>();
			foreach (var g in objects) if (!g.dead) foreach (var c in g.comps) if (c is Collider k && k.Live) cols.Add(k);
			var now = new HashSet<long>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if (a.go == (object)b.go || !Collider.Overlap(a, b)) continue;
					int x = a.GetInstanceID(), y = b.GetInstanceID();
					long key = ((long)Math.Min(x, y) << 32) | (uint)Math.Max(x, y);
					now.Add(key);
					if (!contacts.Contains(key)) enter.Add((a, b));
				}
			contacts = now;
			foreach (var (a, b) in enter) { Safe(() => Trigger(a, b)); Safe(() => Trigger(b, a)); }
		}

		static void Trigger(Collider self, Collider other) {
			foreach (var c in self.go.comps.ToArray())
				if (c is MonoBehaviour b && Live(b) && b.awoken) Invoke(b, Find(b.GetType(), "OnTriggerEnter", 1), new object[] { other });
		}

		// Carries out pending Destroy calls (including ones made by OnDestroy).
		internal static void Flush() {
			while (toDestroy.Count > 0) {
				var list = toDestroy.ToArray(); toDestroy.Clear();
				foreach (var o in list) Kill(o, true);
			}
			objects.RemoveAll(g => g.dead);
			behaviours.RemoveAll(b => !Live(b));
			cos.RemoveAll(c => c.done || !Live(c.owner));
		}

		internal static void Kill(Object o, bool notify) {
			if (o.dead) return;
			var g = (GameObject)o;
			var all = new List<GameObject>();
			Collect(g, all);
			if (notify) foreach (var x in all) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour b && !b.dead && b.awoken) Safe(() => Call(b, "OnDestroy"));
			foreach (var x in all) { x.dead = true; foreach (var c in x.comps) c.dead = true; }
			g.transform.p?.kids.Remove(g.transform);
		}

		static void Collect(GameObject g, List<GameObject> all) {
			all.Add(g);
			foreach (var k in g.transform.kids) Collect(k.go, all);
		}
	}
}
