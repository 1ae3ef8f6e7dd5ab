// Stand-in for the Unity engine: not Unity, only what Unity does around the game's scripts, for the
// program that plays Unity's part (the example, the tests): it builds scenes, loads levels and runs frames
// (lifecycle messages, coroutines, plain circle physics, mouse messages, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {

		//one fixed step a frame
		internal const float step = 0.02f;
		internal static int hold;
		internal static string levelToLoad;
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		public static bool quitting;
		static int frameCount;

		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		static Collider2D hovered;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float time;
		}

		//the builder that makes a level's scene, as the scene file would hold it
		public static void Register (string level, Action build) {
			levels[level] = build;
		}

		//every object not kept by DontDestroyOnLoad goes, then the level's builder makes the new scene
		public static void Load (string level) {
			foreach (GameObject g in GameObject.all.ToList())
				if (!g.transform.parent && !g.kept && !g.prefab)
					DestroyNow(g);
			Application.loadedLevelName = level;
			Action build;
			Build(levels.TryGetValue(level, out build) ? build : null);
		}

		//objects made here wake (Awake, OnEnable) once all of them are made and set
		public static void Build (Action build) {
			hold++;
			try {
				if (build != null)
					build();
			} finally {
				hold--;
			}
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (!mb.awoken)
					Wake(mb);
		}

		//an object outside the scene, to instantiate from: it never runs and is never found
		public static GameObject Prefab (string name, Transform parent = null) {
			GameObject g = new GameObject(name);
			g.prefab = parent == null;
			g.transform.parent = parent;
			return g;
		}

		//ends the run: every object goes, saves are no longer kept in a file, time and input start again
		public static void Reset () {
			foreach (GameObject g in GameObject.all.ToList())
				DestroyNow(g);
			routines.Clear();
			destroyQueue.Clear();
			levels.Clear();
			touching.Clear();
			levelToLoad = null;
			quitting = false;
			frameCount = 0;
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.path = null;
			Application.loadedLevelName = "";
			Input.mousePosition = Vector3.zero;
			for (int b = 0; b < 3; b++)
				Input.SetMouseButton(b, false);
			Input.EndFrame();
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round(seconds / step) && !quitting; i++)
				Frame();
		}

		public static void Frame () {
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			for (List<MonoBehaviour> fresh; (fresh = Live<MonoBehaviour>().Where(mb => !mb.started).ToList()).Count > 0; )
				foreach (MonoBehaviour mb in fresh) {
					mb.started = true;
					Call(mb, "Start");
				}
			if (Time.timeScale > 0) {
				Send("FixedUpdate");
				Physics();
			}
			Mouse();
			Send("Update");
			foreach (Routine r in routines.ToList())
				if (!r.owner.gameObject.live || (frameCount >= r.frame && Time.time >= r.time && !Advance(r)))
					routines.Remove(r);
			foreach (GameObject g in destroyQueue.ToList())
				DestroyNow(g);
			destroyQueue.Clear();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
			Input.EndFrame();
		}

		internal static List<T> Live<T> () where T : Component {
			return GameObject.all.Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		static void Send (string message) {
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
				if (mb.started && mb.gameObject.live)
					Call(mb, message);
		}

		static void Send (GameObject g, string message, object value) {
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				Call(mb, message, value);
		}

		//messages are found by name, public or not
		internal static object Call (MonoBehaviour mb, string name, object value = null) {
			MethodInfo m;
			Tuple<Type, string> key = Tuple.Create(mb.GetType(), name);
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = key.Item1.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == name);
			if (m == null)
				return null;
			return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void Wake (MonoBehaviour mb) {
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			Call(mb, "OnEnable");
		}

		internal static void WakeTree (Transform t) {
			if (!t.gameObject.live)
				return;
			foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				Wake(mb);
			foreach (Transform child in t.children.ToList())
				WakeTree(child);
		}

		//runs at once to the first yield; null resumes next frame, WaitForSeconds after that much scaled time
		internal static void StartRoutine (MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r))
				routines.Add(r);
		}

		static bool Advance (Routine r) {
			if (!r.body.MoveNext())
				return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.time = wait != null ? Time.time + wait.seconds : 0;
			return true;
		}

		static void DestroyNow (GameObject g) {
			if (g.destroyed)
				return;
			foreach (Transform child in g.transform.children.ToList())
				DestroyNow(child.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			if (g.transform.parent)
				g.transform.parent.children.Remove(g.transform);
			GameObject.all.Remove(g);
		}

		//bodies move by their velocity; colliders that start to overlap, one with a body, get the enter messages
		static void Physics () {
			foreach (Rigidbody2D body in Live<Rigidbody2D>()) {
				body.transform.position += (Vector3)(body.velocity * step);
				if (!body.fixedAngle)
					body.transform.Rotate(new Vector3(0, 0, body.angularVelocity * step));
			}
			List<Collider2D> colliders = Live<Collider2D>();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if ((!a.rigidbody2D && !b.rigidbody2D) || Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Send(a.gameObject, "OnTriggerEnter2D", b);
						Send(b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { transform = b.transform });
						Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { transform = a.transform });
					}
				}
			touching = now;
		}

		//the collider under the mouse, nearest the camera, gets OnMouseOver, OnMouseDown; the one it left OnMouseExit
		static void Mouse () {
			Camera cam = Camera.main;
			Collider2D over = null;
			if (cam) {
				Vector2 p = cam.ScreenToWorldPoint(Input.mousePosition);
				over = Live<Collider2D>().Where(c => Vector2.Distance(p, c.transform.position) <= c.radius).OrderBy(c => c.transform.position.z).FirstOrDefault();
			}
			if (hovered && hovered != over)
				Send(hovered.gameObject, "OnMouseExit", null);
			hovered = over;
			if (!over)
				return;
			Send(over.gameObject, "OnMouseOver", null);
			if (Input.GetMouseButtonDown(0))
				Send(over.gameObject, "OnMouseDown", null);
		}

		//clones the whole hierarchy with every component's public fields; references into it point at the clones
		internal static Object Clone (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			hold++;
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			hold--;
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			WakeTree(copy.transform);
			return (Object)map[original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.transform.parent = parent;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) {
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<object, object> map) {
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				f.SetValue(to, Map(f.GetValue(from), map));
		}

		static object Map (object value, Dictionary<object, object> map) {
			object mapped;
			if (value == null)
				return null;
			if (map.TryGetValue(value, out mapped))
				return mapped;
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(value is string) && !(value is Object)) {
				object copy = Activator.CreateInstance(type);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
