// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Only what the game's scripts call, plus what the example needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { if (!ReferenceEquals(o, null)) Engine.destroyQueue.Add(o); }

		/// <summary>Given a component, keeps the component's object.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.keep = true;
		}

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep, prefab;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			transform = new Transform { gameObject = this, name = name };
			components.Add(transform);
			if (!prefab) Engine.objects.Add(this);
		}

		/// <summary>False hides the object and its children.</summary>
		public bool active { get => activeSelf; set => activeSelf = value; }
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public IEnumerable<Component> Components => components;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (!Engine.building && !prefab && activeInHierarchy) Engine.Awake(c);
			return c;
		}

		public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		/// <summary>By simple type name, engine types included.</summary>
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

		public T[] GetComponentsInChildren<T>() where T : Component => transform.GetComponentsInChildren<T>();
		public Component[] GetComponentsInChildren(Type t) => transform.GetComponentsInChildren(t);
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Light light => GetComponent<Light>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		/// <summary>
		/// The name must match whole, unlike Unity, where a name containing '/' is read as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

		public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
		/// <summary>Calls the method on every script of the object, with one parameter or none, as the frame loop calls its scripts.</summary>
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToList())
			{
				var m = mb.GetType().GetMethods(Engine.Flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				if (m == null) continue;
				found = true;
				var ps = m.GetParameters();
				// A page sends its argument as text; numbers are converted to the parameter's type.
				object arg = ps.Length == 1 && ps[0].ParameterType.IsPrimitive && value is IConvertible ? Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value;
				Engine.Call(mb, m, ps.Length == 1 ? new[] { arg } : new object[0]);
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public bool CompareTag(string t) => gameObject.tag == t;
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public Component GetComponent(string t) => gameObject.GetComponent(t);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
		/// <summary>This object and its active descendants.</summary>
		public Component[] GetComponentsInChildren(Type t)
		{
			var list = new List<Component>();
			void Walk(Transform tr)
			{
				if (!tr.gameObject.activeSelf || tr.destroyed) return;
				list.AddRange(tr.gameObject.components.Where(c => !c.destroyed && t.IsInstanceOfType(c)));
				foreach (var ch in tr.children) Walk(ch);
			}
			Walk(transform);
			return list.ToArray();
		}
		public GUIText guiText => gameObject.guiText;
		public GUITexture guiTexture => gameObject.guiTexture;
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		/// <summary>
		/// No check is made that the object is active, unlike Unity, which refuses to start a
		/// coroutine on an inactive object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitFor;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				parentT?.children.Add(this);
				position = p; rotation = r;
			}
		}

		internal Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 l = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
				localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set { if (value.magnitude > 1e-6f) rotation = Quaternion.LookRotation(value); } }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		/// <summary>Child by name, or by path "a/b".</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) { if ((target - position).magnitude > 1e-6f) rotation = Quaternion.LookRotation(target - position, Vector3.up); }
		public void LookAt(Transform target) => LookAt(target.position);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
