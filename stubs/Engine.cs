// Stand-in for the game engine's object model and frame loop: objects, components, behaviours,
// transforms, coroutines, Instantiate and Destroy. It computes what the engine computes for the
// scripts and draws nothing. Members marked HOST are for the host program and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool alive => !destroyed;

		public static implicit operator bool(Object o) => o is not null && o.alive;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Engine.Copy(original as GameObject ?? ((Component)original).gameObject, map, null);
			copy.name += "(Clone)";
			// The clone is made active here even when the original is inactive; Unity keeps the
			// original's active state.
			copy.activeSelf = true;
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform)) Engine.Remap(c, map);
			Engine.Wake(copy);
			return (Object)map[original];
		}

		public static void Destroy(Object obj, float t = 0) => Engine.destroyQueue.Add((obj, Time.time + t));

		public static void DontDestroyOnLoad(Object obj) => (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true, kept;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			// Deactivating calls no OnDisable here, unlike Unity, which calls it on each enabled
			// behaviour.
			if (value) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy) Engine.Wake(m);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (var b in GetComponents<MonoBehaviour>())
			{
				var m = b.GetType().GetMethods(Engine.Flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
				if (m == null) continue;
				found = true;
				var ps = m.GetParameters();
				Engine.Invoke(b, m, ps.Length == 0 ? null : new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) });
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// Only an exact name matches here; Unity's GameObject.Find also accepts a slash-separated
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool alive => !destroyed && gameObject.alive;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() where T : class => gameObject.GetComponents<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it calls neither OnEnable nor OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		/// <summary>
		/// Returns nothing here, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set { var p = position; var r = rotation; SetParentRaw(value); position = p; rotation = r; }
		}
		internal void SetParentRaw(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint(localPosition);
			set => localPosition = parent == null ? value : parent.worldToLocalMatrix.MultiplyPoint(value);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 right => rotation * Vector3.right;
		public Matrix4x4 localToWorldMatrix => parent == null ? Matrix4x4.TRS(localPosition, localRotation, localScale) : parent.localToWorldMatrix * Matrix4x4.TRS(localPosition, localRotation, localScale);
		public Matrix4x4 worldToLocalMatrix => parent == null ? Matrix4x4.InverseTRS(localPosition, localRotation, localScale) : Matrix4x4.InverseTRS(localPosition, localRotation, localScale) * parent.worldToLocalMatrix;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
	}

	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static Object Load(string path) => path != null && prefabs.TryGetValue(path, out var g) ? g : null;

		/// <summary>HOST: keeps a prefab under a name, outside the scene.</summary>
		public static void Register(string path, GameObject prefab)
		{
			Engine.Hide(prefab);
			prefabs[path] = prefab;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }

	/// <summary>HOST: runs frames and clears the engine's state.</summary>
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal float at;
			internal int frame;
		}

		/// <summary>HOST: one frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.now += Time.deltaTime;
			var behaviours = Behaviours();
			StartNew(behaviours);
			foreach (var b in behaviours) if (b.started && Runs(b)) Call(b, "Update");
			foreach (var r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && Time.time + 1e-4f >= r.at) Resume(r);
			}
			// Behaviours created during this frame start before the physics step, and so before
			// their first trigger message.
			while (StartNew(Behaviours())) { }
			// Physics steps once per frame here, after Update and coroutines; Unity steps physics
			// on a fixed timestep before Update.
			Physics2D.Step();
			foreach (var d in destroyQueue.Where(d => Time.time >= d.at).ToList())
			{
				destroyQueue.Remove(d);
				Kill(d.obj);
			}
			SceneManager.Apply();
		}

		/// <summary>HOST: clears objects, prefabs, time, input, scene and services for the next test.</summary>
		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			Resources.prefabs.Clear();
			Time.now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Screen.width = 1920;
			Screen.height = 1080;
			Input.mouseDown = false;
			Input.touches.Clear();
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
			SceneManager.Reset();
			Physics2D.Reset();
			Debug.errors.Clear();
			Social.Reset();
			GoogleMobileAds.Api.InterstitialAd.noFill = false;
			GameAnalyticsSDK.Wrapper.GA_Wrapper.sent.Clear();
		}

		/// <summary>HOST: the scene's active objects.</summary>
		public static GameObject[] Active() => Live().Where(g => g.activeInHierarchy).ToArray();

		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene && g.alive).ToList();

		static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

		/// <summary>Starts each behaviour of the list that has not started; tells whether any did.</summary>
		static bool StartNew(List<MonoBehaviour> behaviours)
		{
			bool any = false;
			foreach (var b in behaviours) if (!b.started && Runs(b)) { b.started = any = true; Call(b, "Start"); }
			return any;
		}

		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		internal static void Resume(Routine r)
		{
			r.frame = frame;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			routines.Remove(r);
			if (!more) return;
			r.at = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType().GetMethod(method, Flags, null, args.Select(a => a.GetType()).ToArray(), null);
			if (m != null) Invoke(b, m, args);
		}

		internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && m) Call(m, "OnEnable");
		}

		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (var m in g.GetComponents<MonoBehaviour>()) Wake(m);
			foreach (Transform child in g.transform) Wake(child.gameObject);
		}

		internal static void Hide(GameObject g)
		{
			g.inScene = false;
			foreach (Transform child in g.transform) Hide(child.gameObject);
		}

		internal static void Kill(Object o)
		{
			if (!o) return;
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			var g = (GameObject)o;
			g.transform.SetParentRaw(null);
			foreach (Transform child in g.transform) Kill(child.gameObject);
			objects.Remove(g);
		}

		internal static GameObject Copy(GameObject source, Dictionary<object, object> map, Transform parent)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.SetParentRaw(parent);
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Where(c => c is not Transform))
			{
				var k = c.Clone();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform) Copy(child.gameObject, map, g.transform);
			return g;
		}

		internal static void Remap(Component c, Dictionary<object, object> map)
		{
			for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
					else if (v is Object[] a)
					{
						var copy = (Object[])a.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy[i] is not null && map.TryGetValue(copy[i], out var e)) copy[i] = (Object)e;
						f.SetValue(c, copy);
					}
				}
			}
		}
	}
}
