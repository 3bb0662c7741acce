// Stand-in for the Unity engine (not Unity itself): the player loop, object lifetime, messages,
// coroutines and scene loading; and the few calls a host needs to play the game: register layers,
// resources and scenes, load the first scene, set the input and step one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The seconds that one frame lasts; frames are of fixed length.</summary>
		public static float frameLength = 1f / 60;
		public static string prefsPath, logPath;
		/// <summary>Receives each scene loaded, address and movie opened, and each script error.</summary>
		public static Action<string> report;

		internal static double time;
		internal static int frame;
		internal static List<string> layers, sceneNames = new List<string>();
		static List<Action> scenes = new List<Action>();
		static List<GameObject> scene = new List<GameObject>();
		static List<GameObject> building;
		static int assetDepth;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object target, double due)> doomed = new List<(Object, double)>();
		static (int index, AsyncOperation op)? pendingLoad;

		static Engine() { Reset(); }

		/// <summary>A fresh engine: no objects, scenes, resources or layers; time, input and prefs cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene) go.destroyed = true;
			scene = new List<GameObject>();
			scenes = new List<Action>();
			sceneNames = new List<string>();
			layers = new List<string>(new string[32]);
			layers[0] = "Default";
			layers[2] = "Ignore Raycast";
			Resources.assets.Clear();
			coroutines.Clear();
			doomed.Clear();
			pendingLoad = null;
			building = null;
			assetDepth = 0;
			time = 0;
			frame = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.held = Input.down = Input.up = false;
			Input.keys.Clear();
			Input.touches = new Touch[0];
			PlayerPrefs.Reset();
			Physics.Reset();
			Debug.writer?.Dispose();
			Debug.writer = null;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = "";
		}

		public static void RegisterLayer(int layer, string layerName) => layers[layer] = layerName;
		public static void RegisterResource(string resourceName, Object asset) => Resources.assets[resourceName] = asset;
		/// <summary>Scenes in build order; the builder makes the scene's objects when it loads.</summary>
		public static void RegisterScene(string sceneName, Action build)
		{
			sceneNames.Add(sceneName);
			scenes.Add(build);
		}

		/// <summary>Builds an asset (a prefab): not live, no Awake, not found by Find.</summary>
		public static T Asset<T>(Func<T> build)
		{
			assetDepth++;
			try { return build(); }
			finally { assetDepth--; }
		}

		public static void LoadFirstScene() => Load(0, new AsyncOperation());

		/// <summary>Every live object, in creation order.</summary>
		public static List<GameObject> Objects => scene.FindAll(Live);

		public static void SetMouse(Vector3 position, bool pressed)
		{
			Input.lastMouse = Input.mousePosition;
			Input.mousePosition = position;
			Input.down = pressed && !Input.held;
			Input.up = !pressed && Input.held;
			Input.held = pressed;
		}
		public static void SetTouches(params Touch[] touches) => Input.touches = touches;
		public static void PressKey(KeyCode key) => Input.keys.Add(key);
		/// <summary>The application is suspended (true) or resumed (false).</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (GameObject go in Objects) Send(go, "OnApplicationPause", paused);
		}

		/// <summary>One frame: Start, physics, OnMouseDown, Update, coroutines, then the end of the frame.</summary>
		public static void Step()
		{
			frame++;
			// Each frame adds frameLength times timeScale, about 0.0167 seconds at the defaults,
			// whereas in Unity deltaTime follows the real time the last frame took.
			Time.deltaTime = frameLength * Time.timeScale;
			time += Time.deltaTime;
			foreach (Behaviour b in Live<Behaviour>())
				if (b.isEnabled && !b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			Physics.Step(Time.deltaTime);
			if (Input.down)
				foreach (Camera cam in Camera.allCameras)
					if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity, cam.cullingMask))
					{
						Send(hit.collider.gameObject, "OnMouseDown", null);
						break;
					}
			foreach (Behaviour b in Live<Behaviour>())
				if (b.isEnabled && b.started && Live(b)) Call(b, "Update");
			RunCoroutines(false);

			foreach (var d in doomed.FindAll(d => d.due <= time + 1e-9))
			{
				doomed.Remove(d);
				DestroyNow(d.target);
			}
			RunCoroutines(true);
			if (pendingLoad is var (index, op))
			{
				pendingLoad = null;
				Load(index, op);
			}
			Input.lastMouse = Input.mousePosition;
			Input.down = Input.up = false;
			Input.keys.Clear();
			// Touches here last for one frame, whereas in Unity a finger stays in Input.touches
			// until it lifts; the host sets them again before every Step.
			Input.touches = new Touch[0];
		}

		internal static void Report(string line) => report?.Invoke(line);

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			if (assetDepth > 0) { go.asset = true; return; }
			scene.Add(go);
			building?.Add(go);
		}

		static bool Live(GameObject go) => go != null && !go.destroyed && !go.asset && go.activeSelf;
		static bool Live(Component c) => !c.destroyed && Live(c.gameObject);

		internal static List<T> Live<T>() where T : Component
		{
			var found = new List<T>();
			foreach (GameObject go in scene)
				if (Live(go))
					foreach (Component c in go.components) if (c is T t && !c.destroyed) found.Add(t);
			return found;
		}

		internal static GameObject Find(string name) => scene.Find(go => Live(go) && go.name == name);

		/// <summary>Awake, then OnEnable, for the behaviours of a live object that have not woken yet.</summary>
		static void Awaken(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && !b.awoken && Live(go) && !b.destroyed)
				{
					b.awoken = true;
					Call(b, "Awake");
					if (b.isEnabled && Live(b)) Call(b, "OnEnable");
				}
		}

		/// <summary>After an object's flag changed: an object that became active wakes or is enabled.</summary>
		internal static void Activated(GameObject go)
		{
			if (go.asset || building != null) return;
			if (go.activeSelf)
			{
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && b.awoken && b.isEnabled && Live(b)) Call(b, "OnEnable");
				Awaken(go);
			}
		}

		internal static void SetEnabled(Behaviour b, bool state)
		{
			if (b.isEnabled == state) return;
			b.isEnabled = state;
			if (state && b.awoken && Live(b)) Call(b, "OnEnable");
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (building == null) Awaken(go);
			return c;
		}

		internal static void Destroy(Object target, float delay)
		{
			if (target) doomed.Add((target, time + delay));
		}

		static void DestroyNow(Object target)
		{
			if (!target) return;
			if (target is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				go.transform.parent?.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				scene.Remove(go);
			}
			else if (target is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// ---- Instantiate: a copy with its children and components ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			GameObject copy = CopyTree(source, null, map, made);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.localPos = position.Value;
			if (rotation.HasValue) copy.transform.localRot = rotation.Value;
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (building == null) foreach (GameObject go in made) Awaken(go);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, activeSelf = source.activeSelf };
			made.Add(go);
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform, s = source.transform;
			t.localPos = s.localPos;
			t.localRot = s.localRot;
			t.localScl = s.localScl;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.gameObject = go;
					go.components.Add(copy);
					map[c] = copy;
				}
			foreach (Transform child in s) CopyTree(child.gameObject, t, map, made);
			return go;
		}

		/// <summary>Serialized fields: public or [SerializeField] ones of scripts, all of engine components.</summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					bool script = t.Assembly != typeof(Engine).Assembly;
					if (f.IsNotSerialized || script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
		}

		static object Map(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value is ValueType) return value;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			// A Material field gets its own copy here, while Unity's Instantiate keeps the
			// reference to the same material.
			if (value is Material m) return new Material(m);
			if (value is Object) return value;
			Type type = value.GetType();
			if (value is Array array)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			if (type.IsSerializable || type.Assembly == typeof(Engine).Assembly)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The method by name, public or private, declared in the class or a base class.</summary>
		static MethodInfo Method(Type type, string name, int arity)
		{
			if (methods.TryGetValue((type, name, arity), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && m.GetParameters().Length == arity) { found = m; break; }
			return methods[(type, name, arity)] = found;
		}

		static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator routine) StartCoroutine(b, routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Error(b, m.Name, e.InnerException);
				return null;
			}
		}

		static void Call(Behaviour b, string name)
		{
			if (b is MonoBehaviour mb && Method(b.GetType(), name, 0) is MethodInfo m) Call(mb, m, null);
		}

		static void Error(MonoBehaviour b, string where, Exception e)
		{
			string line = $"error: {b.GetType().Name}.{where}: {e.GetType().Name}: {e.Message}";
			Debug.LogError(line + "\n" + e.StackTrace);
			Report(line);
		}

		/// <summary>Calls the method on every script of the object, passing the value where it takes one.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!Live(go)) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				MethodInfo one = Method(b.GetType(), name, 1), none = Method(b.GetType(), name, 0);
				if (one == null && none == null) continue;
				received = true;
				if (one != null && (value != null || none == null)) Call(b, one, new[] { value });
				else Call(b, none, null);
			}
			return received;
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!Send(go, name, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"SendMessage {name} has no receiver!");
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
			coroutines.RemoveAll(co => co.done);
		}

		/// <summary>Runs the coroutine to its next yield.</summary>
		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Error(co.owner, "coroutine", e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.waitingFor = co.routine.Current;
			co.resumeFrame = frame + 1;
			if (co.waitingFor is WaitForSeconds w) co.resumeTime = time + w.seconds;
		}

		/// <summary>Resumes the coroutines that are due: yields of null, WaitForSeconds in scaled time and
		/// AsyncOperation; or, at the end of the frame, WaitForEndOfFrame. They stop with their behaviour.</summary>
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!Live(co.owner))
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				bool due = co.waitingFor switch
				{
					WaitForEndOfFrame _ => endOfFrame,
					_ when endOfFrame => false,
					WaitForSeconds _ => frame >= co.resumeFrame && time >= co.resumeTime - 1e-9,
					AsyncOperation op => op.isDone,
					_ => frame >= co.resumeFrame,
				};
				if (due) Advance(co);
			}
		}

		// ---- scenes ----

		internal static AsyncOperation LoadScene(int index, string label)
		{
			var op = new AsyncOperation();
			if (index < 0 || index >= scenes.Count) Debug.LogError($"Level '{label}' couldn't be loaded");
			else pendingLoad = (index, op);
			return op;
		}

		/// <summary>Drops every object that DontDestroyOnLoad did not keep, then builds and wakes the scene.</summary>
		static void Load(int index, AsyncOperation op)
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			Report("scene: " + sceneNames[index]);
			var made = building = new List<GameObject>();
			try { scenes[index](); }
			finally { building = null; }
			foreach (GameObject go in made) Awaken(go);
			op.isDone = true;
		}
	}
}
