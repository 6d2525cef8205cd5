// A stand-in for the Unity engine: the host's part, what Unity itself does around the scripts. It keeps
// the scene's objects, builds scenes from the builders a host program registers (there are no scene
// files), and runs one frame per call: Start, FixedUpdate with a physics step, Update, coroutines,
// LateUpdate, OnGUI, deferred destroys, then a pending level load. It knows no game script by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		// The script execution order: lower runs first, 0 for scripts not named.
		static readonly Dictionary<Type, int> order = new Dictionary<Type, int>();
		static int batch, counter, pendingLoad = -1;
		static float fixedTime;
		static GameObject hover, pressed;
		static bool mouseSet, touchMouse;

		// Real seconds the device takes to render a frame; Application.targetFrameRate may only slow it.
		internal static float FrameTime = 1f / 30f;
		internal static int FrameCount { get; private set; }
		public static bool Quitted { get; private set; }
		// What the host reports as it happens: loads, addresses opened, quit, print() and script errors.
		public static readonly List<string> Said = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static Action<string> Output;
		// What the last OnGUI pass drew (labels and textures).
		public static readonly List<string> Drawn = new List<string>();
		// Clips played as one-shots, with their volume.
		public static readonly List<KeyValuePair<string, float>> Sounds = new List<KeyValuePair<string, float>>();
		// Objects that Resources.Load finds under a path.
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();

		internal static int NextOrder() { return ++counter; }
		internal static void Say(string text) { Said.Add(text); if (Output != null) Output(text); }
		internal static void Sound(AudioClip clip, float volume) { Sounds.Add(new KeyValuePair<string, float>(clip != null ? clip.name : "", volume)); }

		// ---- the host program's side ----

		public static void AddScene(int index, Action build) { scenes[index] = build; }
		public static void SetScriptOrder(Type script, int value) { order[script] = value; }

		// A fresh world: no objects, saved settings, time or input from before.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Remove(g);
			objects.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); routines.Clear(); scenes.Clear();
			Said.Clear(); Errors.Clear(); Drawn.Clear(); Sounds.Clear(); Resources.Clear();
			PlayerPrefs.ints.Clear(); order.Clear();
			Time.time = 0; Time.realtimeSinceStartup = 0; Time.frameDelta = 0; Time.timeScale = 1; Time.captureFramerate = 0; Time.fixedDeltaTime = 0.02f;
			Input.current = new Touch[0]; Input.axes.Clear(); Input.buttons.Clear(); Input.lastButtons.Clear(); Input.keys.Clear(); Input.lastKeys.Clear();
			Input.mouse = Input.lastMouse = false; mouseSet = touchMouse = false; hover = pressed = null; Input.settings.Clear();
			Screen.width = 1280; Screen.height = 720;
			Application.loadedLevel = 0; Application.targetFrameRate = -1;
			Random.seed = 0;
			Physics.Reset();
			fixedTime = 0; FrameCount = 0; pendingLoad = -1; batch = 0; Quitted = false;
		}

		// Builds a scene as the first one (the game's start: no OnLevelWasLoaded).
		public static void Start(int index)
		{
			Application.loadedLevel = index;
			Build(index);
		}

		// A finger can touch only the screen; the first touch drives the mouse (button 0 while it lasts).
		public static void SetTouches(params Touch[] touches)
		{
			Input.current = touches.Where(t => t.position.x >= 0 && t.position.x < Screen.width && t.position.y >= 0 && t.position.y < Screen.height).ToArray();
			if (Input.current.Length > 0)
			{
				Touch first = Input.current[0];
				SetMouse(first.position, first.phase != TouchPhase.Ended && first.phase != TouchPhase.Canceled);
			}
			else if (touchMouse) Input.mouse = false;
			touchMouse = Input.current.Length > 0;
		}
		// The input settings: the key and mouse button (-1 for none) that make a named button.
		public static void SetButtonInput(string name, KeyCode key, int mouseButton) { Input.settings[name] = new KeyValuePair<KeyCode, int>(key, mouseButton); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetButton(string name, bool down) { if (down) Input.buttons.Add(name); else Input.buttons.Remove(name); }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void SetMouse(Vector2 position, bool buttonDown) { Input.mouseAt = position; Input.mouse = buttonDown; mouseSet = true; }
		public static void SetMouse(Vector2 position) { SetMouse(position, Input.mouse); }

		// Keeps an object (and its children) out of the running scene, as a prefab to instantiate.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.transform.Descendants(false))
			{
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
				pendingAwake.RemoveAll(c => c.gameObject == t.gameObject);
			}
			return go;
		}

		// The scene's live objects, in creation order.
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		public static void Frame()
		{
			if (Quitted) return;
			float dt = Application.targetFrameRate > 0 ? Math.Max(FrameTime, 1f / Application.targetFrameRate) : FrameTime;
			Time.realtimeSinceStartup += dt;
			// With captureFramerate set, game time advances 1/captureFramerate a frame, whatever real time passed.
			Time.frameDelta = (Time.captureFramerate > 0 ? 1f / Time.captureFramerate : dt) * Time.timeScale;
			Time.time += Time.frameDelta;

			RunStarts();
			frame = Behaviours(true);
			fixedTime += Time.frameDelta;
			while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try
				{
					Call("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
				}
				finally { Time.inFixedStep = false; }
			}
			MouseMessages();
			Call("Update");
			RunRoutines();
			Call("LateUpdate");
			Drawn.Clear();
			Call("OnGUI");
			RunDestroys();
			Input.lastButtons = new HashSet<string>(Input.buttons);
			Input.lastKeys = new HashSet<KeyCode>(Input.keys);
			Input.lastMouse = Input.mouse;
			FrameCount++;
			if (pendingLoad >= 0)
			{
				int n = pendingLoad;
				pendingLoad = -1;
				foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) Remove(g);
				Physics.Reset();
				Application.loadedLevel = n;
				Say("load: scene " + n);
				Build(n);
				foreach (MonoBehaviour b in Behaviours(false)) Invoke(b, "OnLevelWasLoaded", n);
			}
		}

		// ---- what the engine's classes ask of the host ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Created(Component c)
		{
			if (batch > 0) pendingAwake.Add(c);
			else if (c.gameObject.activeInHierarchy && !c.gameObject.isPrefab) Awake(c);
			else if (!c.gameObject.isPrefab) pendingAwake.Add(c);
		}

		internal static void Activated(GameObject go)
		{
			if (batch > 0 || go.isPrefab) return;
			foreach (Component c in pendingAwake.Where(c => c.gameObject.activeInHierarchy && !c.destroyed).ToList())
			{
				pendingAwake.Remove(c);
				Awake(c);
			}
		}

		static void Awake(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null) { if (!b.awoken) { b.awoken = true; Invoke(b, "Awake", null); } }
			else if (c is AudioSource && ((AudioSource)c).enabled) ((AudioSource)c).OnEnabled();
		}

		static void EndBatch()
		{
			if (--batch > 0) return;
			foreach (Component c in pendingAwake.ToList())
			{
				if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
				pendingAwake.Remove(c);
				Awake(c);
			}
		}

		static void Build(int index)
		{
			Action build;
			if (!scenes.TryGetValue(index, out build)) throw new InvalidOperationException("no scene " + index);
			batch++;
			try { build(); } finally { EndBatch(); }
		}

		internal static void RequestLoad(int index) { pendingLoad = index; }
		internal static void Quit() { Quitted = true; Say("quit"); }

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			Transform root = go.transform;
			while (root.parent != null) root = root.parent;
			root.gameObject.keptOnLoad = true;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Split(new[] { '/' }, 2);
				foreach (GameObject g in objects)
					if (!g.destroyed && g.activeInHierarchy && g.transform.parent == null && g.name == parts[0])
					{
						Transform t = g.transform.Find(parts[1]);
						if (t != null) return t.gameObject;
					}
				return null;
			}
			return objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
		}

		internal static Camera MainCamera()
		{
			foreach (GameObject g in objects)
				if (!g.destroyed && g.activeInHierarchy && g.tag == "MainCamera")
				{
					Camera c = g.camera;
					if (c != null && c.enabled) return c;
				}
			return null;
		}

		// The live bodies and enabled colliders of active objects, in one pass.
		internal static void Physical(List<Rigidbody> bodies, List<Collider> colliders)
		{
			foreach (GameObject g in objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					if (c.destroyed) continue;
					if (c is Rigidbody) { if (bodies != null) bodies.Add((Rigidbody)c); }
					else if (c is Collider && ((Collider)c).enabled) colliders.Add((Collider)c);
				}
			}
		}

		// Trigger and collision messages go to the collider's object and to the object of its body.
		internal static void SendContact(Collider c, string message, object arg)
		{
			Send(c.gameObject, message, arg);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject) Send(r.gameObject, message, arg);
		}

		static void Send(GameObject go, string message, object arg)
		{
			if (go.destroyed) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) Invoke(b, message, arg);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			batch++;
			GameObject root;
			try
			{
				root = CloneTree(source, null, map);
				root.name = source.name + "(Clone)";
				foreach (Object o in map.Values.ToList())
				{
					var c = o as Component;
					if (c == null || c is Transform) continue;
					Remap(c, map);
					c.OnCloned();
				}
				if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
				else { root.transform.localPosition = source.transform.position; root.transform.localRotation = source.transform.rotation; }
			}
			finally { EndBatch(); }
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.activeFlag = source.activeFlag;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParentLocal(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)c.CloneShallow();
				copy.go = go;
				var b = copy as MonoBehaviour;
				if (b != null) { b.awoken = false; b.started = false; }
				go.components.Add(copy);
				map[c] = copy;
				pendingAwake.Add(copy);
			}
			foreach (Transform child in source.transform.children.ToList())
				if (!child.destroyed) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// References into the cloned hierarchy point at the clones; arrays are copied.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object o = v as Object;
					if (o != null && map.ContainsKey(o)) f.SetValue(c, map[o]);
					else if (v is Array)
					{
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object;
							if (e != null && map.ContainsKey(e)) a.SetValue(map[e], i);
						}
						f.SetValue(c, a);
					}
				}
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null)) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (var p in pendingDestroy.Where(p => p.Value <= Time.time).ToList())
			{
				pendingDestroy.Remove(p);
				var go = p.Key as GameObject;
				if (go != null) Remove(go);
				else
				{
					var c = p.Key as Component;
					if (c != null && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
				}
			}
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform t in go.transform.Descendants(false).ToList())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
			go.transform.SetParentLocal(null);
		}

		// ---- messages ----

		static List<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
					{
						var b = c as MonoBehaviour;
						if (b != null && !b.destroyed && b.awoken && (!enabledOnly || b.enabled)) list.Add(b);
					}
			return order.Count == 0 ? list : list.OrderBy(b => { int v; return order.TryGetValue(b.GetType(), out v) ? v : 0; }).ToList();
		}

		static void RunStarts()
		{
			for (int round = 0; round < 10; round++)
			{
				var fresh = Behaviours(true).Where(b => !b.started).ToList();
				if (fresh.Count == 0) return;
				foreach (MonoBehaviour b in fresh)
					if (!b.destroyed && !b.started) { b.started = true; Invoke(b, "Start", null); }
			}
		}

		// The frame's behaviours, taken once its Starts have run.
		static List<MonoBehaviour> frame = new List<MonoBehaviour>();

		static void Call(string message)
		{
			foreach (MonoBehaviour b in frame)
				if (b.started && !b.destroyed && b.enabled && Method(b.GetType(), message) != null && b.gameObject.activeInHierarchy) Invoke(b, message, null);
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(type, name)] = m;
			return m;
		}

		static void Invoke(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				var routine = result as IEnumerator;
				if (routine != null) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e) { Error(b, name, e.InnerException); }
		}

		static void Error(MonoBehaviour b, string name, Exception e)
		{
			string text = "error: " + b.GetType().Name + "." + name + " on " + b.name + ": " + e.GetType().Name + ": " + e.Message;
			Errors.Add(text + "\n" + e.StackTrace);
			Say(text);
		}

		static void MouseMessages()
		{
			if (!mouseSet) return;
			Camera cam = Camera.main;
			GameObject over = null;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) over = hit.collider.gameObject;
			if (over != hover)
			{
				if (hover) Send(hover, "OnMouseExit", null);
				if (over) Send(over, "OnMouseEnter", null);
				hover = over;
			}
			if (Input.mouse && !Input.lastMouse) pressed = over;
			if (!Input.mouse && Input.lastMouse && pressed) { Send(pressed, "OnMouseUp", null); pressed = null; }
		}

		// ---- coroutines ----

		sealed class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float until;
			public int frame;
			public Coroutine handle = new Coroutine();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			Step(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		static bool Ready(Routine r)
		{
			if (r.frame == FrameCount) return false;
			if (r.wait is WaitForSeconds) return Time.time >= r.until;
			if (r.wait is WWW) return ((WWW)r.wait).isDone;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			return true;
		}

		static void Step(Routine r)
		{
			r.frame = FrameCount;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Error(r.owner, "coroutine", e); r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				r.wait = y;
				if (y is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			r.handle.done = true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (!Ready(r)) continue;
				Step(r);
				if (r.handle.done) routines.Remove(r);
			}
		}
	}
}
