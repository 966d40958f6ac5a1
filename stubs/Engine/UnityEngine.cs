// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI), written from the calls the
// game's scripts make, not from Unity's source: objects, components and the lifecycle messages found by reflection,
// simulated frames of 1/30 s, Invoke, coroutines, touches and the pointer, 2D trigger boxes, scene loads through the
// player's scene table, PlayerPrefs in a file (PLAYERPREFS_FILE), WWW as real HTTP (GAME_SERVER), the Android bridge
// answering DEVICE_ID.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<string> SceneBuilder;
		public static string ActiveScene;
		public static event Action FrameTick;
		public static event Action Resetting;
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested;

		internal static List<GameObject> scene = new List<GameObject>(), assets = new List<GameObject>();
		internal static List<Component> built = new List<Component>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<Inv> invs = new List<Inv>();
		internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static int building, frame;
		internal static double now;
		internal static string pending;
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void BeginSceneBuild() { building++; }

		public static void EndSceneBuild()
		{
			if (--building > 0) return;
			building = 0;
			Component[] list = built.ToArray();
			built.Clear();
			foreach (Component c in list) if (!c.destroyed) Fill(c);
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && g.activeInHierarchy) foreach (Component c in g.comps.ToArray()) Wake(c);
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject g in scene.ToArray()) if (!g.destroyed && g.transform.par == null && !Kept(g)) Kill(g);
			scene.RemoveAll(g => g.destroyed);
			ActiveScene = name;
			BeginSceneBuild();
			if (SceneBuilder != null) SceneBuilder(name);
			EndSceneBuild();
		}

		public static void RunFrame()
		{
			frame++;
			// Each frame advances game time by a fixed timeScale/30 s, so one second of game time
			// takes 30 frames at timeScale 1. Unity measures deltaTime from real frame time.
			Time.deltaTime = Time.timeScale / 30f;
			now += Time.deltaTime;
			down = new HashSet<KeyCode>(keys);
			keys.Clear();
			List<MonoBehaviour> snap = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && g.activeInHierarchy) snap.AddRange(g.comps.OfType<MonoBehaviour>());
			foreach (MonoBehaviour b in snap)
				if (b.isOn && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in snap)
				if (b.isOn && b.started && !b.destroyed) Send(b, "Update");
			foreach (Inv v in invs.ToArray())
				while (!v.dead && now >= v.at - 1e-6)
				{
					if (v.mb.destroyed) { v.dead = true; break; }
					if (v.rep > 0) v.at += v.rep; else v.dead = true;
					if (!Send(v.mb, v.m)) Out.WriteLine("Trying to Invoke method: " + v.mb.GetType().Name + "." + v.m + " couldn't be called.");
				}
			invs.RemoveAll(v => v.dead);
			foreach (Coroutine c in cos.ToArray())
				if (!c.done) { if (c.mb.destroyed) c.done = true; else if (c.Ready) c.Step(); }
			cos.RemoveAll(c => c.done);
			if (FrameTick != null) FrameTick();
			// Trigger messages go out here once a frame, after Update, Invoke and coroutines.
			// Unity sends them from its physics step, before Update.
			Triggers();
			for (List<Object> due; (due = doomed.Where(d => d.Value <= now + 1e-6).Select(d => d.Key).ToList()).Count > 0;)
			{
				doomed.RemoveAll(d => d.Value <= now + 1e-6);
				foreach (Object o in due) Kill(o);
			}
			scene.RemoveAll(g => g.destroyed);
			if (pending != null) { string n = pending; pending = null; LoadScene(n); }
			down.Clear();
		}

		public static void RunSeconds(float s)
		{
			for (double left = s; left > 1e-6 && !QuitRequested;)
			{
				left -= (Time.timeScale > 0 ? Time.timeScale : 1f) / 30f;
				RunFrame();
			}
		}

		public static void PressKey(KeyCode k) { keys.Add(k); }

		// A touch: OnMouseDown, or OnMouseDrag and OnMouseUp while it lasts, on the object's scripts.
		public static void Tap(GameObject go, string message = "OnMouseDown")
		{
			foreach (Component c in go.comps.ToArray()) Send(c, message);
		}

		// Input.mousePosition, in screen points.
		public static Vector3 pointer;

		public static GameObject FindOther(string name, GameObject not)
		{
			return scene.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy && g != not);
		}

		public static GameObject NewPrefab(string name) { return new GameObject(name, true); }

		public static GameObject FindAny(string name)
		{
			GameObject best = null;
			int bs = -1;
			foreach (GameObject g in scene)
				if (!g.destroyed && g.name == name)
				{
					int s = g.activeInHierarchy ? 2 : g.placeholder ? 0 : 1;
					if (s > bs) { best = g; bs = s; }
				}
			return best;
		}

		public static void Reset()
		{
			building = 0;
			foreach (GameObject g in scene.Concat(assets).ToArray()) if (!g.destroyed) Kill(g);
			scene.Clear(); assets.Clear(); built.Clear(); cos.Clear(); invs.Clear(); doomed.Clear();
			keys.Clear(); down.Clear();
			pending = null; ActiveScene = null; QuitRequested = false;
			frame = 0; now = 0; Time.timeScale = 1f; Time.deltaTime = 1 / 30f;
			PlayerPrefs.Load();
			if (Resetting != null) Resetting();
		}

		// Awake (once) and OnEnable for a component of a live object active in the hierarchy.
		internal static void Wake(Component c)
		{
			GameObject g = c.go;
			if (building > 0 || c.destroyed || !g.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (c is MonoBehaviour && !c.isOn && !c.destroyed && g.activeInHierarchy) { c.isOn = true; Send(c, "OnEnable"); }
		}

		internal static void Off(Component c)
		{
			if (c.isOn) { c.isOn = false; Send(c, "OnDisable"); }
			foreach (Coroutine k in cos) if (ReferenceEquals(k.mb, c)) k.done = true;
		}

		// After an active-state or parent change: OnEnable/OnDisable down the hierarchy.
		internal static void Refresh(GameObject g)
		{
			if (g.destroyed || g.asset) return;
			bool on = g.activeInHierarchy;
			foreach (Component c in g.comps.ToArray()) { if (on) Wake(c); else Off(c); }
			foreach (Transform t in g.transform.kids.ToArray()) Refresh(t.go);
		}

		// The scripts destroy only GameObjects.
		internal static void Kill(Object o)
		{
			// A component passed to Destroy or DestroyImmediate is ignored here, while Unity
			// removes just that component.
			GameObject g = o as GameObject;
			if (g == null || g.destroyed) return;
			foreach (Component k in g.comps.ToArray()) { Off(k); if (k.awoken) Send(k, "OnDestroy"); k.destroyed = true; }
			foreach (Transform t in g.transform.kids.ToArray()) Kill(t.go);
			g.destroyed = true;
			if (g.transform.par != null) g.transform.par.kids.Remove(g.transform);
		}

		static bool Kept(GameObject g)
		{
			for (Transform t = g.transform; t != null; t = t.par) if (t.go.ddol) return true;
			GameObject k = g.transform.root.go.keeper;
			return k != null && !k.destroyed && Kept(k);
		}

		internal static MethodInfo Method(Type type, string name, bool arg)
		{
			MethodInfo best;
			if (methods.TryGetValue((type, name, arg), out best)) return best;
			for (Type t = type; best == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name != name || m.ContainsGenericParameters) continue;
					int p = m.GetParameters().Length;
					if (p == (arg ? 1 : 0)) { best = m; break; }
					if (p <= 1 && best == null) best = m;
				}
			return methods[(type, name, arg)] = best;
		}

		// A message to one script, private methods too; false when it has no such method. Errors are printed, as Unity logs them.
		internal static bool Send(Component c, string name, bool hasArg = false, object arg = null)
		{
			if (!(c is MonoBehaviour)) return false;
			MethodInfo m = Method(c.GetType(), name, hasArg);
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException x) { Error(x.InnerException); }
			catch (ArgumentException x) { Error(x); }
			return true;
		}

		internal static void Error(Exception e)
		{
			string s = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
			Out.WriteLine(e.GetType().Name + ": " + e.Message + s);
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All)) if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		// Placeholders for what the scene table left unassigned (CONTRACT.md).
		static void Fill(Component c)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				if (!Serialized(f) || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray && IsRef(t.GetElementType())) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsRef(t) && !t.IsAbstract)
				{
					// An unassigned serialized reference here gets a new inactive placeholder
					// object named after the field, carrying a component of the field's type. In
					// Unity such a field stays null.
					GameObject g = new GameObject(f.Name, c.go.asset) { self = false, keeper = c.go, placeholder = true };
					f.SetValue(c, t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : (object)g.AddComponent(t));
				}
			}
		}

		internal static Object Clone(Object orig, Vector3 pos)
		{
			if (orig == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = orig as GameObject ?? (orig as Component)?.go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Dup(src, map);
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				Component a = kv.Key as Component;
				if (a == null || a is Transform) continue;
				foreach (FieldInfo f in Fields(a.GetType()))
					if (f.DeclaringType.Assembly == typeof(Object).Assembly || Serialized(f)) f.SetValue(kv.Value, Remap(f.GetValue(a), map));
			}
			root.name = src.name + "(Clone)";
			root.transform.position = pos;
			if (building == 0) Refresh(root);
			return map[orig];
		}

		static GameObject Dup(GameObject s, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(s.name) { tag = s.tag, self = s.self };
			Transform t = g.transform, st = s.transform;
			map[s] = g; map[st] = t;
			t.localPosition = st.localPosition; t.localScale = st.localScale; t.localEulerAngles = st.localEulerAngles;
			foreach (Component c in s.comps)
				if (!(c is Transform)) { Component n = (Component)Activator.CreateInstance(c.GetType(), true); n.go = g; g.comps.Add(n); map[c] = n; }
			foreach (Transform k in st.kids) { Transform n = Dup(k.go, map).transform; n.par = t; t.kids.Add(n); }
			return g;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object n;
			if ((object)o != null) return map.TryGetValue(o, out n) ? n : v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) c.Add(Remap(x, map));
				return c;
			}
			return v;
		}

		static void Triggers()
		{
			List<Collider2D> cs = new List<Collider2D>();
			foreach (GameObject g in scene)
				if (!g.destroyed && g.activeInHierarchy) cs.AddRange(g.comps.OfType<Collider2D>());
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider2D a = cs[i], b = cs[j];
					// Every overlapping pair of colliders on different objects gets
					// OnTriggerStay2D, whatever isTrigger says and with no Rigidbody2D needed.
					// Unity also sends OnTriggerEnter2D and OnTriggerExit2D, sends collision
					// messages for non-trigger pairs, and needs a Rigidbody2D on one side.
					if (!ReferenceEquals(a.go, b.go) && a.Overlaps(b)) Contact(a, b, "OnTriggerStay2D");
				}
		}

		static void Contact(Collider2D a, Collider2D b, string m)
		{
			if (a.destroyed || b.destroyed) return;
			foreach (Component c in a.go.comps.ToArray()) Send(c, m, true, b);
			foreach (Component c in b.go.comps.ToArray()) Send(c, m, true, a);
		}
	}

	internal class Inv
	{
		public MonoBehaviour mb;
		public string m;
		public double at;
		public float rep;
		public bool dead;
	}

#pragma warning disable 660, 661
	public class Object
	{
		internal bool destroyed;
		string nm = "";

		public virtual string name { get { return nm; } set { nm = value; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = (object)x == null || x.destroyed, yn = (object)y == null || y.destroyed;
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !(exists == null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null) EngineHost.doomed.Add(new KeyValuePair<Object, double>(obj, EngineHost.now + t));
		}

		public static void DestroyImmediate(Object obj) { EngineHost.Kill(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (g != null) g.ddol = true;
		}

		/// <summary>
		/// The rotation argument is ignored, and the clone keeps the original's local angles; Unity
		/// applies the given rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)EngineHost.Clone(original, position);
		}
	}
#pragma warning restore 660, 661

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, ddol, placeholder;
		internal GameObject keeper;
		readonly Transform tr;

		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			tr = new Transform { go = this };
			comps.Add(tr);
			(asset ? EngineHost.assets : EngineHost.scene).Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get { return self && !asset && !destroyed && (tr.par == null || tr.par.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (self == value || destroyed) return;
			self = value;
			EngineHost.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			if (EngineHost.building > 0) EngineHost.built.Add(c);
			if (!asset) EngineHost.Wake(c);
			return c;
		}

		public void SendMessage(string methodName) { Message(methodName, false, null); }

		public void SendMessage(string methodName, object value) { Message(methodName, true, value); }

		void Message(string n, bool has, object v)
		{
			bool any = false;
			foreach (Component c in comps.ToArray()) any |= EngineHost.Send(c, n, has, v);
			if (!any) EngineHost.Out.WriteLine("SendMessage " + n + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Only a whole-name match is found here; Unity also reads a name containing '/' as a
			// path down the hierarchy.
			foreach (GameObject g in EngineHost.scene) if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.scene.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, isOn, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public override string name { get { return go.name; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
	}

	public class Transform : Component
	{
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }

		public Vector3 position
		{
			// Position and lossyScale ignore rotation, so a parent's localEulerAngles never turn
			// its children here, unlike Unity.
			get { return par == null ? localPosition : par.position + Vector3.Scale(par.lossyScale, localPosition); }
			set { localPosition = par == null ? value : Div(value - par.position, par.lossyScale); }
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
		}

		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return kids.Count; } }

		public Transform GetChild(int index) { return kids[index]; }

		public void SetParent(Transform p)
		{
			Vector3 wp = position, ws = lossyScale;
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
			localScale = p == null ? ws : Div(ws, p.lossyScale);
			position = wp;
			if (p != null && p.go.asset && !go.asset) MakeAsset();
			EngineHost.Refresh(go);
		}

		internal void MakeAsset()
		{
			go.asset = true;
			EngineHost.scene.Remove(go);
			EngineHost.assets.Add(go);
			foreach (Transform k in kids) k.MakeAsset();
		}

		/// <summary>
		/// Angles are only summed into localEulerAngles. Unity composes rotations, which for more
		/// than one axis differs from adding angles.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f, true); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { InvokeRepeating(methodName, time, repeatRate, false); }

		void InvokeRepeating(string m, float time, float rep, bool once)
		{
			if (!once && rep <= 0.00001f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
			EngineHost.invs.Add(new Inv { mb = this, m = m, at = EngineHost.now + time, rep = rep });
		}

		public void CancelInvoke() { foreach (Inv v in EngineHost.invs) if (ReferenceEquals(v.mb, this)) v.dead = true; }

		public void CancelInvoke(string methodName) { foreach (Inv v in EngineHost.invs) if (ReferenceEquals(v.mb, this) && v.m == methodName) v.dead = true; }

		public bool IsInvoking(string methodName) { return EngineHost.invs.Exists(v => ReferenceEquals(v.mb, this) && v.m == methodName && !v.dead); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				EngineHost.Out.WriteLine("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { mb = this, root = routine };
			EngineHost.cos.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineHost.Method(GetType(), methodName, false);
			IEnumerator e = m == null ? null : m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[1]) as IEnumerator;
			if (e == null) { EngineHost.Out.WriteLine("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			Coroutine c = StartCoroutine(e);
			if (c != null) c.name = methodName;
			return c;
		}

		// Stops the coroutines started by this name (not those started by an IEnumerator).
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineHost.cos) if (ReferenceEquals(c.mb, this) && c.name == methodName) c.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour mb;
		internal IEnumerator root;
		internal string name;
		internal bool done;
		internal double until;
		internal int frame;

		internal bool Ready { get { return frame <= EngineHost.frame && EngineHost.now >= until - 1e-6; } }

		// Runs the coroutine to its next yield: WaitForSeconds waits game time, anything else (null, WWW, AsyncOperation) a frame.
		internal void Step()
		{
			until = 0;
			bool more;
			try { more = root.MoveNext(); }
			catch (Exception x) { EngineHost.Error(x); done = true; return; }
			if (!more) { done = true; return; }
			frame = EngineHost.frame + 1;
			WaitForSeconds w = root.Current as WaitForSeconds;
			if (w != null) until = EngineHost.now + w.seconds;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Has none of Unity's members such as isDone or progress; a coroutine yielding one resumes on
	/// the next frame.
	/// </summary>
	public class AsyncOperation { }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; } = 1 / 30f;
		public static float time { get { return (float)EngineHost.now; } }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Out.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Printed exactly as Log is; Unity logs it at error level.
		/// </summary>
		public static void LogError(object message) { Log(message); }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.down.Contains(key); }

		public static Vector3 mousePosition { get { return EngineHost.pointer; } }
	}

	// The game's camera: the stand-in's screen shows the world one to one, so a screen point is the same world point.
	public sealed class Camera : Component
	{
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		// Reachable only while GAME_SERVER names the server; unset, the device is offline.
		public static NetworkReachability internetReachability
		{
			get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>
		/// Prints the URL rather than opening it.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Out.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> d;

		static Dictionary<string, object> D { get { if (d == null) Load(); return d; } }

		static string FilePath
		{
			get { string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(f) ? "playerprefs.txt" : f; }
		}

		// One key a line: key TAB type(i/f/s) TAB value, with backslash, tab and newlines escaped.
		internal static void Load()
		{
			d = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string k = Unesc(p[0]), v = Unesc(p[2]);
				CultureInfo ci = CultureInfo.InvariantCulture;
				d[k] = p[1] == "i" ? int.Parse(v, ci) : p[1] == "f" ? float.Parse(v, ci) : (object)v;
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in D)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Esc(kv.Key)).Append('\t').Append(t).Append('\t').Append(Esc(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unesc(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				sb.Append(c);
			}
			return sb.ToString();
		}

		public static bool HasKey(string key) { return D.ContainsKey(key); }
		public static void DeleteKey(string key) { D.Remove(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return D.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return D.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return D.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { D[key] = value; }
		public static void SetFloat(string key, float value) { D[key] = value; }
		public static void SetString(string key, string value) { D[key] = value ?? ""; }
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; } = "";
		public string error { get; }
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null) { }

		// A real request, finished before the constructor returns; GAME_SERVER replaces scheme, host and port.
		// Unset, nothing is sent and the request fails as offline.
		public WWW(string url, WWWForm form)
		{
			try
			{
				string u = url, gs = Environment.GetEnvironmentVariable("GAME_SERVER");
				if (string.IsNullOrEmpty(gs)) { error = "offline: GAME_SERVER is not set"; return; }
				int i = u.IndexOf("://"), j = u.IndexOfAny(new[] { '/', '?' }, i < 0 ? 0 : i + 3);
				u = gs.TrimEnd('/') + (j < 0 ? "" : u.Substring(j));
				HttpResponseMessage r = (form == null ? http.GetAsync(u) : http.PostAsync(u, new FormUrlEncodedContent(form.fields))).GetAwaiter().GetResult();
				text = Encoding.UTF8.GetString(r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = (e.InnerException ?? e).Message; }
		}

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public static class Resources
	{
		// Text files from the output's Resources folder (src/Resources).
		public static T Load<T>(string path) where T : Object
		{
			// Only requests a TextAsset can answer are served, from .txt then .csv; any other type
			// gives null. Unity loads every asset type from Resources and also reads text files
			// such as .json or .bytes.
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new[] { ".txt", ".csv" })
				{
					string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) as T;
				}
			return null;
		}
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Component
	{
		bool playing, paused;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }
		/// <summary>
		/// After Play, isPlaying stays true until Stop, even for a clip that does not loop; Unity
		/// clears it when the clip ends. No sound is made, and PlayOneShot does nothing.
		/// </summary>
		public bool isPlaying { get { return playing && !paused; } }

		public void Play() { playing = clip != null; paused = false; }
		public void Stop() { playing = paused = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Animator : Component
	{
		[NonSerialized] Dictionary<string, object> p = new Dictionary<string, object>();

		/// <summary>
		/// Parameters are only stored; no states, transitions or animations run, unlike Unity's
		/// Animator.
		/// </summary>
		public void SetBool(string name, bool value) { p[name] = value; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	// A 2D collider is a box on its object's world position: offset plus size (1x1 unless a BoxCollider2D says otherwise).
	public class Collider2D : Component
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }
		internal virtual Vector2 Size { get { return Vector2.one; } }

		/// <summary>
		/// Size and offset ignore the transform's scale and rotation here; Unity's BoxCollider2D
		/// scales and turns its box with the transform.
		/// </summary>
		internal bool Overlaps(Collider2D o)
		{
			Vector3 a = transform.position + (Vector3)offset, b = o.transform.position + (Vector3)o.offset;
			return Math.Abs(a.x - b.x) <= (Size.x + o.Size.x) / 2 && Math.Abs(a.y - b.y) <= (Size.y + o.Size.y) / 2;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 Size { get { return size; } }
	}

	public sealed class Rigidbody2D : Component { }

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 one { get { return new Vector2(1, 1); } }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	// Only Quaternion.identity is used, as Instantiate's rotation; nothing reads its value.
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random r = new System.Random();

		/// <summary>
		/// maxInclusive is never returned here, since NextDouble stays below 1; Unity's float Range
		/// can return it.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)r.NextDouble() * (maxInclusive - minInclusive); }
		public static int Range(int minInclusive, int maxExclusive) { return minInclusive < maxExclusive ? r.Next(minInclusive, maxExclusive) : minInclusive; }
	}

	public sealed class SerializeField : Attribute { }

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	// The Android bridge: the activity and content resolver are blank objects; Secure.getString answers DEVICE_ID.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className) { }

		public void Dispose() { }
		public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(fieldName); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName); }

		static T Answer<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			string id = Environment.GetEnvironmentVariable("DEVICE_ID");
			if (typeof(T) == typeof(string) && name == "getString") return (T)(object)(string.IsNullOrEmpty(id) ? "device1" : id);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	// Loads happen at the end of the current frame (EngineHost.LoadScene through the player's scene table).
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.pending = sceneName; }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			return new AsyncOperation();
		}
	}
}

// The scripts import UnityEngine.UI but use none of its types; a namespace exists for other assemblies only with a type in it.
namespace UnityEngine.UI
{
	internal static class Namespace { }
}
