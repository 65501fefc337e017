// Stand-in for the Unity engine: objects, behaviours and the frame loop, just enough for the game's scripts to run as they would in Unity.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		internal Object Copy() => (Object)MemberwiseClone();

		// Clones the object with its children and components; fields that point into the cloned hierarchy point at the clones.
		public static GameObject Instantiate(GameObject original) {
			var map = new Dictionary<Object, Object>();
			void Clone(GameObject o) {
				map[o] = o.Copy();
				foreach (var c in o.components) map[c] = c.Copy();
				foreach (var child in Engine.objects.ToList()) if (child.transform.parent == o.transform) Clone(child);
			}
			Clone(original);
			foreach (var (o, c) in map) {
				for (var t = c.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out var m)) f.SetValue(c, m);
				if (c is GameObject g) {
					g.components = ((GameObject)o).components.Select(x => (Component)map[x]).ToList();
					Engine.objects.Add(g);
				}
			}
			var clone = (GameObject)map[original];
			clone.name += "(Clone)";
			clone.transform.parent = null;
			foreach (var b in map.Values.OfType<MonoBehaviour>()) {
				b.awoken = b.started = false;
				b.Wake();
			}
			return clone;
		}

		// Removes the object and its children from the scene.
		public static void Destroy(GameObject obj) {
			// Removal happens at once in this stub and takes only game objects; Unity's Destroy
			// takes any object, components too, and removes it after the current Update loop.
			foreach (var o in Engine.objects.ToList()) if (o.transform.parent == obj.transform) Destroy(o);
			Engine.objects.Remove(obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			// Only the flag is set in this stub, so a behaviour that becomes active wakes at the
			// next frame; Unity runs Awake and OnEnable within SetActive.
			activeSelf = value;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Wake();
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	// Local equals world here: a child does not follow its parent.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 localEulerAngles {
			get => eulerAngles;
			set => eulerAngles = value;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			position = position + rotation * translation;
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void LookAt(Vector3 worldPosition) {
			var d = worldPosition - position;
			if (d != new Vector3(0, 0, 0))
				rotation = Quaternion.Euler(new Vector3(-MathF.Asin(d.y / d.magnitude), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI));
		}
	}

	public enum Space { Self }

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		internal void Wake() {
			if (!awoken && gameObject.activeInHierarchy) {
				awoken = true;
				Send("Awake");
			}
		}

		internal void Begin() {
			Wake();
			if (awoken && !started && gameObject.activeInHierarchy) {
				started = true;
				Send("Start");
			}
		}

		internal void Send(string method, params object[] args) {
			try {
				GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Engine.Report(e.InnerException, this, method);
			}
		}

		public void StartCoroutine(string methodName) {
			Engine.Step(new Engine.Routine { owner = this, method = methodName, it = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null) });
		}

		public void Invoke(string methodName, float time) {
			Engine.Step(new Engine.Routine { owner = this, method = methodName, it = Later(methodName, time) });
		}

		IEnumerator Later(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Send(methodName);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	// The engine's part that the host drives: the objects of the scene, the scene builders and one frame at a time.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		internal static string next;
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static string lastError;

		internal class Routine {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator it;
			public float due;
		}

		// One frame, in Unity's order: scene load, Awake and Start, Update, due coroutines and Invoke calls, then trigger events.
		public static void Frame(float deltaTime, bool tap = false) {
			if (next != null) {
				objects.Clear();
				routines.Clear();
				touching.Clear();
				scene = next;
				next = null;
				scenes[scene]();
			}
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.tapped = tap;
			foreach (var b in Behaviours()) b.Begin();
			foreach (var b in Behaviours()) {
				b.Begin();
				if (b.gameObject.activeInHierarchy) b.Send("Update");
			}
			foreach (var r in routines.ToList()) if (r.due < Time.time) Step(r);
			Triggers();
		}

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		internal static void Step(Routine r) {
			routines.Remove(r);
			if (!objects.Contains(r.owner.gameObject)) return;
			try {
				if (!r.it.MoveNext()) return;
			} catch (Exception e) {
				Report(e, r.owner, r.method);
				return;
			}
			r.due = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}

		// As in Unity's console, with repeats collapsed.
		internal static void Report(Exception e, MonoBehaviour where, string method) {
			var message = $"{e.GetType().Name}: {e.Message} ({where.GetType().Name}.{method})";
			if (message != lastError) Console.WriteLine(lastError = message);
		}

		static void Triggers() {
			var boxes = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b))) {
						// Only OnTriggerEnter is sent in this stub; Unity also sends OnTriggerStay
						// while the boxes overlap and OnTriggerExit when they part.
						foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send("OnTriggerEnter", b);
						foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send("OnTriggerEnter", a);
					}
				}
			touching = now;
		}
	}
}
