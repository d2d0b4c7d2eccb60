// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, lifecycle, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public string name
		{
			get { return this is Component c && c.go != null ? c.go.name : _name; }
			set { if (this is Component c && c.go != null) c.go.name = value; else _name = value; }
		}
		static bool Null(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Null(o);
		public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";
		internal Object Raw() => (Object)MemberwiseClone();

		public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) return (T)original.Raw();
			var map = new Dictionary<Object, Object>();
			var made = new List<Component>();
			GameObject g = CloneGo(src, map, made);
			g.name = src.name + "(Clone)";
			foreach (Component c in made) Remap(c, map);
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			else { Engine.roots.Add(g); g.transform.lp = src.transform.position; g.transform.lr = src.transform.rotation; g.transform.ls = src.transform.Scale(); }
			if (!Engine.building && g.activeInHierarchy) Engine.Activate(g);
			return (T)map[original];
		}

		static GameObject CloneGo(GameObject o, Dictionary<Object, Object> map, List<Component> made)
		{
			var g = new GameObject(o.name, false);
			g.self = o.self;
			map[o] = g;
			map[o.transform] = g.transform;
			Transform t = g.transform, s = o.transform;
			t.lp = s.lp; t.lr = s.lr; t.ls = s.ls;
			foreach (Component c in o.comps)
			{
				if (c is Transform) continue;
				// In this stub every field is copied, private and [NonSerialized] ones too, and a
				// Dictionary or other collection that is not a List or array stays shared with the
				// original; Unity copies only serialized fields and gives the others their initial
				// values.
				var n = (Component)c.Raw();
				n.go = g;
				if (n is MonoBehaviour m) { m.awoken = m.started = m.enableCalled = false; }
				n.Cloned();
				g.comps.Add(n);
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform ch in s.children)
			{
				GameObject cg = CloneGo(ch.go, map, made);
				cg.transform.parentT = t;
				t.children.Add(cg.transform);
			}
			return g;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v != null) f.SetValue(c, Map(v, map));
				}
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : v;
			if (v is Events.UnityEventBase e) return e.Copy(x => Map(x, map));
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < b.Length; i++) b.SetValue(Map(b.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(x == null ? null : Map(x, map));
				return n;
			}
			return v;
		}

		public static void Destroy(Object obj)
		{
			// In this stub destruction happens at once: the object reads as null right after the
			// call, and OnDestroy is never called. Unity waits until after the current frame's
			// Update loop and then calls OnDestroy.
			if (obj is GameObject g) Engine.Kill(g);
			else if (obj is Component c && c.go != null)
			{
				if (c is MonoBehaviour m) Engine.Disable(m, true);
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else if (!ReferenceEquals(obj, null)) obj.destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool root)
		{
			this.name = name;
			// Every object here gets a RectTransform, so GetComponent<RectTransform>() always
			// finds one; in Unity only UI objects have a RectTransform, and the rest have a plain
			// Transform.
			transform = new RectTransform { go = this };
			comps.Add(transform);
			if (root) Engine.roots.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parentT == null || transform.parentT.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (Engine.building || was == activeInHierarchy) return;
			if (value) Engine.Activate(this); else Engine.Deactivate(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (Component c in comps) if (c is T t) l.Add(t);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T r = GetComponent<T>();
			if (r != null) return r;
			foreach (Transform ch in transform.children)
			{
				r = ch.go.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour m && !Engine.building && activeInHierarchy) Engine.Wake(new List<MonoBehaviour> { m });
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component handles passes silently here; with Unity's default
			// RequireReceiver option it logs an error.
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m)
				{
					MethodInfo mi = Engine.Find(m.GetType(), methodName, true);
					if (mi != null) Engine.Call(m, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
				}
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		internal virtual void Cloned() { }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr;

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position, wsc = Scale(), we = rotation.e;
			bool was = go.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this); else Engine.roots.Remove(go);
			parentT = p;
			if (p != null) p.children.Add(this); else Engine.roots.Add(go);
			if (worldPositionStays)
			{
				position = wp;
				rotation = new Quaternion { e = we };
				Vector3 ps = p == null ? Vector3.one : p.Scale();
				ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
			}
			bool now = go.activeInHierarchy;
			if (!Engine.building && was != now) { if (now) Engine.Activate(go); else Engine.Deactivate(go); }
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;
		internal Vector3 Scale() => parentT == null ? ls : Vector3.Scale(parentT.Scale(), ls);

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n)
		{
			// Only direct children are searched, by exact name, so a path such as "a/b" finds
			// nothing here, while Unity follows such a path down the hierarchy.
			foreach (Transform c in children) if (c.go.name == n) return c;
			return null;
		}
		public Transform root => parentT == null ? this : parentT.root;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 position
		{
			// World position here is the parent's position plus the local position scaled by the
			// parent, ignoring the parent's rotation; Unity also rotates the local position by the
			// parent's rotation.
			get { return parentT == null ? lp : parentT.position + Vector3.Scale(parentT.Scale(), lp); }
			set
			{
				if (parentT == null) { lp = value; return; }
				Vector3 d = value - parentT.position, s = parentT.Scale();
				lp = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Quaternion rotation
		{
			get { return parentT == null ? lr : new Quaternion { e = parentT.rotation.e + lr.e }; }
			set { lr = parentT == null ? value : new Quaternion { e = value.e - parentT.rotation.e }; }
		}
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && go != null && m.awoken && !Engine.building && go.activeInHierarchy)
				{
					if (value) Engine.Enable(m); else Engine.Disable(m, false);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Inv { m = this, name = methodName, at = Engine.scaled + time, rate = repeatRate, stamp = Engine.frames });
		}
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.m == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.m == this && i.name == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, root = routine };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.root == routine) c.done = true;
		}
		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object { }

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal double until;
		internal int stamp;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	// Stand-in only: the host's and tests' handle on the engine loop.
	public static class Engine
	{
		public static float frameStep = 0.05f;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static bool building;
		internal static double scaled, real;
		internal static int frames;
		internal static string pendingScene;
		internal static List<Inv> invokes = new List<Inv>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		const double Eps = 1e-5;

		internal class Inv { public MonoBehaviour m; public string name; public double at; public float rate; public int stamp; }

		public static List<GameObject> Roots => roots;

		public static void Reset(string dataDir)
		{
			foreach (GameObject g in roots.ToArray()) Mark(g);
			roots.Clear();
			invokes.Clear();
			coroutines.Clear();
			UI.Graphic.fading.Clear();
			pendingScene = null;
			building = false;
			scaled = real = 0;
			frames = 0;
			Time.timeScale = 1;
			Application.persistentDataPath = dataDir;
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name)
		{
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			// Every root is killed, so nothing outlives the load here; Unity keeps objects marked
			// DontDestroyOnLoad.
			foreach (GameObject g in roots.ToArray()) Kill(g);
			roots.Clear();
			invokes.Clear();
			coroutines.Clear();
			UI.Graphic.fading.Clear();
			building = true;
			try { build(); }
			finally { building = false; }
			var l = new List<MonoBehaviour>();
			foreach (GameObject g in roots.ToArray()) if (g.activeInHierarchy) Collect(g, l, true);
			Wake(l);
		}

		public static void Frame()
		{
			frames++;
			var l = Live();
			Wake(l);
			foreach (MonoBehaviour m in Live())
				if (!m.started && Running(m))
				{
					m.started = true;
					MethodInfo mi = Find(m.GetType(), "Start", false);
					if (mi != null && Call(m, mi, null) is IEnumerator e) m.StartCoroutine(e);
				}
			foreach (MonoBehaviour m in Live())
				if (m.started && Running(m)) Run(m, "Update");
			DG.Tweening.Tween.Tick(Time.deltaTime);
			if (Time.timeScale > 0)
				foreach (Inv i in invokes.ToArray())
				{
					int n = 0;
					while (i.stamp < frames && scaled >= i.at - Eps && invokes.Contains(i) && n++ < 10000)
					{
						if (i.m.destroyed) { invokes.Remove(i); break; }
						if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
						MethodInfo mi = Find(i.m.GetType(), i.name, false);
						if (mi != null) Call(i.m, mi, null); else Debug.LogError("Invoke: no method " + i.name);
					}
				}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.stamp >= frames || c.wait is WaitForEndOfFrame) continue;
				if (c.wait is WaitForSeconds && scaled < c.until - Eps) continue;
				if (c.wait is Coroutine w && !w.done) continue;
				Step(c);
			}
			real += frameStep;
			scaled += frameStep * Time.timeScale;
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.wait is WaitForEndOfFrame) Step(c);
			coroutines.RemoveAll(c => c.done);
			UI.Graphic.Tick(frameStep);
			if (pendingScene != null) LoadScene(pendingScene);
		}

		public static void Advance(float seconds)
		{
			for (double t = 0; t < seconds - Eps; t += frameStep) Frame();
		}

		static bool Running(MonoBehaviour m) => !m.destroyed && m.enabled && m.go != null && m.go.activeInHierarchy;

		static List<MonoBehaviour> Live()
		{
			var l = new List<MonoBehaviour>();
			foreach (GameObject g in roots.ToArray()) if (g.self) Collect(g, l, true);
			return l;
		}

		static void Collect(GameObject g, List<MonoBehaviour> l, bool activeOnly)
		{
			foreach (Component c in g.comps) if (c is MonoBehaviour m) l.Add(m);
			foreach (Transform t in g.transform.children.ToArray())
				if (!activeOnly || t.go.self) Collect(t.go, l, activeOnly);
		}

		internal static void Activate(GameObject g)
		{
			var l = new List<MonoBehaviour>();
			Collect(g, l, true);
			Wake(l);
		}

		internal static void Wake(List<MonoBehaviour> l)
		{
			// In this stub all Awakes in the list run before any OnEnable, whereas Unity runs each
			// script's OnEnable right after that script's own Awake.
			foreach (MonoBehaviour m in l)
				if (!m.awoken && !m.destroyed && m.go.activeInHierarchy) { m.awoken = true; Run(m, "Awake"); }
			foreach (MonoBehaviour m in l)
				if (m.awoken && Running(m)) Enable(m);
		}

		internal static void Enable(MonoBehaviour m)
		{
			if (m.enableCalled) return;
			m.enableCalled = true;
			Run(m, "OnEnable");
		}

		internal static void Disable(MonoBehaviour m, bool stopCoroutines)
		{
			if (stopCoroutines) foreach (Coroutine c in coroutines) if (c.owner == m) c.done = true;
			if (!m.enableCalled) return;
			m.enableCalled = false;
			Run(m, "OnDisable");
		}

		internal static void Deactivate(GameObject g)
		{
			var l = new List<MonoBehaviour>();
			Collect(g, l, false);
			foreach (MonoBehaviour m in l) Disable(m, true);
		}

		internal static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			if (g.activeInHierarchy) Deactivate(g);
			Transform p = g.transform.parentT;
			if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
			Mark(g);
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.comps)
			{
				c.destroyed = true;
				invokes.RemoveAll(i => i.m == c);
				foreach (Coroutine k in coroutines) if (k.owner == c) k.done = true;
			}
			foreach (Transform t in g.transform.children) Mark(t.go);
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				while (c.stack.Count > 0)
				{
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext()) { c.stack.Pop(); continue; }
					object y = top.Current;
					if (y is IEnumerator e) { c.stack.Push(e); continue; }
					if (y is Coroutine w && w.done) continue;
					c.wait = y;
					c.stamp = frames;
					if (y is WaitForSeconds s) c.until = scaled + s.seconds;
					return;
				}
			}
			catch (Exception ex) { Debug.LogException(ex); }
			c.done = true;
		}

		static Dictionary<(Type, string, bool), MethodInfo> found = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, bool oneArg)
		{
			if (found.TryGetValue((type, name, oneArg), out MethodInfo r)) return r;
			for (Type t = type; r == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && (mi.GetParameters().Length == 0 || oneArg && mi.GetParameters().Length == 1)) { r = mi; break; }
			return found[(type, name, oneArg)] = r;
		}

		static void Run(MonoBehaviour m, string name)
		{
			MethodInfo mi = Find(m.GetType(), name, false);
			if (mi != null) Call(m, mi, null);
		}

		internal static object Call(object target, MethodInfo mi, object[] args)
		{
			try { return mi.Invoke(target, args); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
		}
	}
}
