// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines, Instantiate. Nothing is drawn; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public class Object {
		static int nextId;
		int id = ++nextId;
		internal bool dead;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";
		static bool IsNull(Object o) => (object)o == null || o.dead;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => id;

		public static Object Instantiate(Object original) => Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
		static Object Clone(Object o, Vector3? pos, Quaternion? rot) {
			if (!o) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			return Cloner.Copy(g, pos, rot)[o];
		}
		public static void Destroy(Object obj) { if (obj) World.toDestroy.Add(obj); }
		public static void Destroy(Object obj, float t) { if (obj) World.delayed.Add((obj, World.time + t)); }
		public static void DontDestroyOnLoad(Object obj) {
			// Only a GameObject is accepted here, and a component throws an invalid cast, whereas
			// Unity also takes a component and keeps its GameObject.
			if (obj) ((GameObject)obj).keep = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool asset, keep;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name; asset = World.mode == 2;
			(asset ? World.assets : World.objects).Add(this);
			comps.Add(transform = new Transform { go = this });
		}
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public T GetComponent<T>() where T : Component {
			foreach (var c in comps) if (c is T t && !c.dead) return t;
			return null;
		}
		public Component GetComponent(Type type) {
			foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.dead) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component {
			var l = new List<T>();
			foreach (var c in comps) if (c is T t && !c.dead) l.Add(t);
			return l.ToArray();
		}
		public T AddComponent<T>() where T : Component {
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this; comps.Add(c); World.Added(c);
			return c;
		}
		public void SendMessage(string methodName) => World.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => World.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => World.Send(this, methodName, false, null, options);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (var g in World.objects) if (!g.dead && g.tag == tag) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) => World.objects.FindAll(g => !g.dead && g.tag == tag).ToArray();
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go?.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Camera camera => go.camera;
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		// Copies the stand-in's own state when the object is instantiated.
		internal virtual void CopyFrom(Component src) { }
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
		internal override void CopyFrom(Component src) => enabled = ((Behaviour)src).enabled;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public bool useGUILayout { get; set; } = true;
		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCo(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null) {
			var m = World.Find(GetType(), methodName, value != null ? 1 : 0) ?? World.Find(GetType(), methodName, value != null ? 0 : 1);
			if (m == null) { Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var args = m.GetParameters().Length == 1 ? new[] { value } : null;
			return World.StartCo(this, (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null), methodName);
		}
		public void StopCoroutine(string methodName) {
			foreach (var c in World.cos) if (c.owner == (object)this && c.name == methodName) c.done = true;
		}
		public void StopAllCoroutines() {
			foreach (var c in World.cos) if (c.owner == (object)this) c.done = true;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner; internal string name; internal bool done;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait; internal double until; internal int frame;
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Deep copy for Instantiate: the hierarchy, components and their serialized fields.
	static class Cloner {
		static Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		internal static Dictionary<Object, Object> Copy(GameObject src, Vector3? pos, Quaternion? rot) {
			var map = new Dictionary<Object, Object>();
			var order = new List<(Component s, Component d)>();
			var root = Make(src, null, map, order);
			root.name = src.name + "(Clone)";
			root.transform.lp = pos ?? src.transform.position;
			root.transform.lr = rot ?? src.transform.rotation;
			foreach (var (s, d) in order) {
				d.CopyFrom(s);
				CopyFields(s, d, typeof(Component), map);
			}
			foreach (var (_, d) in order) World.Added(d);
			return map;
		}

		static GameObject Make(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> order) {
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			Transform t = g.transform, st = s.transform;
			map[s] = g; map[st] = t;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if (parent != null) { t.p = parent; parent.kids.Add(t); }
			foreach (var c in s.comps) {
				if (c is Transform || c.dead) continue;
				var d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = g; g.comps.Add(d); map[c] = d; order.Add((c, d));
			}
			foreach (var k in st.kids) if (!k.go.dead) Make(k.go, t, map, order);
			return g;
		}

		/// <summary>
		/// Only public fields are copied, whereas Unity also copies non-public fields marked
		/// SerializeField; this stub leaves those at whatever the new instance's initializers set.
		/// </summary>
		static List<FieldInfo> Fields(Type type, Type stop) {
			if (fieldCache.TryGetValue(type, out var l)) return l;
			l = new List<FieldInfo>();
			for (var t = type; t != null && t != stop; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && f.IsPublic && Serializable(f.FieldType)) l.Add(f);
			return fieldCache[type] = l;
		}

		static bool Serializable(Type t) {
			// Any struct counts as copyable here, while Unity serializes only its own built-in
			// structs and structs marked Serializable.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object s, object d, Type stop, Dictionary<Object, Object> map) {
			foreach (var f in Fields(s.GetType(), stop)) f.SetValue(d, Value(f.GetValue(s), map));
		}

		static object Value(object v, Dictionary<Object, Object> map) {
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out var n) ? n : o;
				case string _: return v;
				case Array a: {
					var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map), i);
					return r;
				}
				case IList l when v.GetType().IsGenericType: {
					var r = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) r.Add(Value(e, map));
					return r;
				}
			}
			var t = v.GetType();
			if (t.IsValueType || !Serializable(t)) return v;
			var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, typeof(object), map);
			return copy;
		}
	}
}
