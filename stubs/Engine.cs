// Stand-in for the Unity 4 engine (UnityEngine), not Unity itself: the members this game calls, with plain
// rules (a frame loop, transforms, axis-aligned box physics, messages by name, scenes). Engine is the host's entry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal class Invocation { public MonoBehaviour b; public string name; public float due, repeat; }
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static float time;
		internal static string pending;
		static List<Action> later = new List<Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Later(Action action) => later.Add(action);

		internal static void Send(GameObject g, string name, object arg = null)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, name, arg);
		}

		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var m)) methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		internal static List<T> All<T>() where T : Component => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		static void Each(string message)
		{
			foreach (var b in All<MonoBehaviour>()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		public static void Frame()
		{
			var now = later;
			later = new List<Action>();
			now.ForEach(a => a());
			foreach (var b in All<MonoBehaviour>()) if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			Each("Update");
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs exactly once per frame here, with a fixed 0.02 s step, whereas
				// Unity runs it zero or more times per frame to keep pace with real time.
				Each("FixedUpdate");
				// Bodies here only move by velocity × 0.02, with no gravity and no collision
				// response; Unity's Rigidbody applies both.
				foreach (var r in All<Rigidbody>()) if (r.constraints != RigidbodyConstraints.FreezeAll) r.transform.position += r.velocity * Time.fixedDeltaTime;
				Contacts();
			}
			Each("LateUpdate");
			// deltaTime here is always 0.02 × timeScale, whereas Unity measures the real frame
			// time.
			time += Time.deltaTime;
			foreach (var i in invokes.ToList()) if (i.due <= time && invokes.Contains(i))
			{
				if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
				if (i.b.gameObject.activeInHierarchy) Call(i.b, i.name);
			}
			var cam = Camera.main;
			foreach (var r in objects.SelectMany(g => g.components.OfType<Renderer>()).ToList())
			{
				bool was = r.isVisible;
				// Visibility here is only the distance to the main camera within farClipPlane,
				// whereas Unity culls against the camera's view frustum.
				r.isVisible = cam != null && r.enabled && r.gameObject.activeInHierarchy && Vector3.Distance(cam.transform.position, r.transform.position) <= cam.farClipPlane;
				if (was && !r.isVisible && r.gameObject.activeInHierarchy) Send(r.gameObject, "OnBecameInvisible");
			}
			if (pending == null) return;
			foreach (var g in objects.ToList()) if (!g.transform.root.gameObject.kept) Object.Destroy(g);
			touching.Clear();
			Application.loadedLevelName = pending;
			pending = null;
			scenes[Application.loadedLevelName]();
		}

		static void Contacts()
		{
			var cs = All<Collider>().Where(c => c.enabled).ToList();
			var bs = cs.Select(c => c.bounds).ToList();
			var now = new HashSet<(Collider, Collider)>();
			// Contacts here are overlaps of axis-aligned bounds whatever the collider's shape,
			// whereas Unity tests the real shapes.
			for (int i = 0; i < cs.Count; i++) for (int j = i + 1; j < cs.Count; j++)
				if ((cs[i].rigidbody || cs[j].rigidbody) && Enumerable.Range(0, 3).All(k => Math.Abs(bs[i].center[k] - bs[j].center[k]) <= bs[i].extents[k] + bs[j].extents[k])) now.Add((cs[i], cs[j]));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Contact(p.Item1, p.Item2, "Enter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Contact(p.Item1, p.Item2, "Exit");
			touching = now;
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			Send(a.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? b : new Collision { collider = b });
			Send(b.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? a : new Collision { collider = a });
		}
	}

	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// True for any non-null reference here; Unity also reports a destroyed object as false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
		internal Object Copy() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			Clone(((Component)original).gameObject, null, map);
			foreach (var c in map.Values.OfType<MonoBehaviour>())
				for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
						else if (v is Object[] a)
						{
							var copy = (Object[])a.Clone();
							for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out var e)) copy[i] = e;
							f.SetValue(c, copy);
						}
					}
			return map[original];
		}

		static void Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var n = new GameObject(g.name) { tag = g.tag, active = g.active };
			n.transform.parent = parent;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			map[g] = n;
			map[g.transform] = n.transform;
			foreach (var c in g.components.Where(c => !(c is Transform)))
			{
				var k = (Component)c.Copy();
				k.gameObject = n;
				if (k is MonoBehaviour b) b.started = false;
				n.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in g.transform) Clone(child.gameObject, n.transform, map);
		}

		public static void Destroy(Object o)
		{
			// Destroy acts at once here and sends OnDisable but no OnDestroy, whereas Unity defers
			// destruction to the end of the frame and sends both.
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			var g = (GameObject)o;
			foreach (Transform child in g.transform) Destroy(child.gameObject);
			Engine.objects.Remove(g);
			Engine.invokes.RemoveAll(i => i.b.gameObject == g);
			Engine.Send(g, "OnDisable");
		}

		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true;

		public static Object[] FindObjectsOfType(Type type) => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;
		string objectName;
		public string tag = "Untagged";
		public Transform transform;
		public override string name { get => objectName; set => objectName = value; }
		public GameObject(string name) { objectName = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			// Awake and OnEnable are sent only if the object is already active, so behaviours
			// added under an inactive object never get them here. Unity sends them when the object
			// first becomes active.
			if (c is MonoBehaviour b && activeInHierarchy) { Engine.Call(b, "Awake"); Engine.Call(b, "OnEnable"); }
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// This only sets the flag, with no OnEnable or OnDisable, unlike Unity's SetActive.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string value) => tag == value;
		public Animation animation => GetComponent<Animation>();
		public void SendMessage(string method, object value = null) => Engine.Send(this, method, value);
		/// <summary>
		/// Matches the whole name only, whereas Unity's GameObject.Find also accepts a
		/// slash-separated path.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool enabled = true;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string value) => gameObject.tag == value;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform.Cast<Transform>().Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void Invoke(string method, float delay) => InvokeRepeating(method, delay, 0);
		public void InvokeRepeating(string method, float delay, float rate) => Engine.invokes.Add(new Engine.Invocation { b = this, name = method, due = Engine.time + delay, repeat = rate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.b == this);
		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.b == this && i.name == method);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public Vector3 position { get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		public Quaternion rotation { get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation; set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set { if (value.magnitude > 1e-5f) rotation = Quaternion.LookRotation(value); } }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 v) => position + rotation * v;
		public Vector3 TransformDirection(Vector3 v) => rotation * v;
		public Vector3 InverseTransformPoint(Vector3 v) => Quaternion.Inverse(rotation) * (v - position);
		public void LookAt(Transform target) => forward = target.position - position;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => Normalize(this);
		public static Vector3 Normalize(Vector3 v) => v.magnitude > 1e-5f ? v / v.magnitude : zero;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			Vector3 na = a.normalized, nb = b.normalized, side = nb - na * Dot(na, nb);
			if (side.magnitude < 1e-4f) side = Cross(na, Math.Abs(na.y) < 0.9f ? up : right);
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(na, nb), -1, 1)) * t;
			return (na * (float)Math.Cos(angle) + side.normalized * (float)Math.Sin(angle)) * (a.magnitude + (b.magnitude - a.magnitude) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			float half = degrees * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half);
			axis = axis.normalized;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 e) => Axis(Vector3.up, e.y) * Axis(Vector3.right, e.x) * Axis(Vector3.forward, e.z);
		static float Degrees(double radians) { float d = (float)(radians * Mathf.Rad2Deg) % 360; return d < 0 ? d + 360 : d; }

		public Vector3 eulerAngles
		{
			get => new Vector3(Degrees(Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))), Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			set => this = Euler(value);
		}

		public static Quaternion LookRotation(Vector3 f) => Euler(new Vector3(-(float)Math.Asin(f.normalized.y) * Mathf.Rad2Deg, (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0));
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 axis = Vector3.Cross(from, to);
			if (axis.magnitude < 1e-5f) axis = Vector3.Cross(from, Math.Abs(from.normalized.y) < 0.9f ? Vector3.up : Vector3.right);
			return Axis(axis, (float)Math.Acos(Mathf.Clamp(Vector3.Dot(from.normalized, to.normalized), -1, 1)) * Mathf.Rad2Deg);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			var q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) => Math.Abs(f);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Clamp(float f, float min, float max) => Math.Max(min, Math.Min(max, f));
	}

	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so every run draws the same sequence, whereas Unity seeds its generator
		/// differently on each run.
		/// </summary>
		static System.Random random = new System.Random(1);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) => Engine.pending = name;
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
	}

	public static class PlayerPrefs
	{
		public static string file;
		static Dictionary<string, int> values;
		/// <summary>
		/// Reads a key=value text file once and rewrites all of it on every SetInt, with no Save
		/// needed. Unity keeps prefs in platform storage and writes them on Save or on quit.
		/// </summary>
		static Dictionary<string, int> Values => values ??= file != null && File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Camera : Component
	{
		public float farClipPlane = 1000;
		public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
	}

	public struct Bounds
	{
		public Vector3 center, extents;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point, normal;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Raycast(origin, direction, out _, distance);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray.origin, ray.direction, out hit, distance);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (var c in Engine.All<Collider>().Where(c => c.enabled && !c.isTrigger))
			{
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (Math.Abs(origin[i] - b.center[i]) > b.extents[i]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (b.center[i] - b.extents[i] - origin[i]) / d[i], t2 = (b.center[i] + b.extents[i] - origin[i]) / d[i];
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near < 0 || near > far || near >= distance) continue;
				distance = near;
				hit = new RaycastHit { transform = c.transform, point = origin + d * near, normal = new Vector3(axis == 0 ? -Math.Sign(d.x) : 0, axis == 1 ? -Math.Sign(d.y) : 0, axis == 2 ? -Math.Sign(d.z) : 0) };
			}
			return hit.transform != null;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds => new Bounds { center = transform.position };
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		public override Bounds bounds => new Bounds { center = transform.TransformPoint(center), extents = Abs(transform.right * size.x / 2) + Abs(transform.up * size.y / 2) + Abs(transform.forward * size.z / 2) };
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds => new Bounds { center = transform.position, extents = Vector3.one * radius };
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform => collider.transform;
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Renderer : Component
	{
		public bool isVisible { get; internal set; }
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Does nothing here, where Unity plays the source's clip.
		/// </summary>
		public void Play() { }
	}

	public class AnimationState
	{
		public string name;
	}

	public class AnimationClip
	{
		public float length = 1;
	}

	public class Animation : Component, IEnumerable
	{
		public string[] clips = new string[0];
		string playing;
		public IEnumerator GetEnumerator() => clips.Select(c => new AnimationState { name = c }).GetEnumerator();
		/// <summary>
		/// Play and CrossFade only record the name, with no blending or timing, so IsPlaying stays
		/// true until another clip is played. In Unity a non-looping clip stops at its end.
		/// </summary>
		public void Play(string clip) => playing = clip;
		public void CrossFade(string clip) => playing = clip;
		public bool IsPlaying(string clip) => playing == clip;
		/// <summary>
		/// Any name gives a new one-second clip here, whereas Unity returns null for a clip the
		/// Animation does not have.
		/// </summary>
		public AnimationClip GetClip(string clip) => new AnimationClip();
	}
}
