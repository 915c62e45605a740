// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with messages, coroutines and Invoke run by Host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !Alive(this);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the bare name, while Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object o) => Destroy(o, 0);
		public static void Destroy(Object o, float t) { if (Alive(o)) Host.ScheduleDestroy(o, Time.time + t); }
		public static void DestroyObject(Object o) => Destroy(o, 0);
		public static void DestroyObject(Object o, float t) => Destroy(o, t);
		public static void DestroyImmediate(Object o) { if (Alive(o)) Host.DestroyNow(o); }
		/// <summary>
		/// Marks the root of whatever hierarchy the object sits in, so a child keeps its whole tree
		/// across loads; Unity applies DontDestroyOnLoad only to root objects and warns for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { GameObject go = o as GameObject ?? (o as Component)?.gameObject; if (go != null) go.transform.root.gameObject.keep = true; }

		/// <summary>
		/// An object that is neither a Component nor a GameObject comes back as the same instance,
		/// not as a copy as in Unity.
		/// </summary>
		public static Object Instantiate(Object original) =>
			original is Component c ? Host.Clone(c.gameObject, c.transform.position, c.transform.rotation).GetComponent(c.GetType())
			: original is GameObject g ? Host.Clone(g, g.transform.position, g.transform.rotation) : original;
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			original is Component c ? Host.Clone(c.gameObject, position, rotation).GetComponent(c.GetType())
			: Host.Clone((GameObject)original, position, rotation);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, prefab, selfActive = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Host.objects.Add(this);
			Attach(new Transform());
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
		}

		/// <summary>
		/// Matches the whole name only, while Unity's GameObject.Find also takes a path with '/'
		/// separators.
		/// </summary>
		public static GameObject Find(string name) =>
			Host.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A tag that no object uses gives an empty array here; Unity throws for a tag that is not
		/// defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		internal T Attach<T>(T c) where T : Component { c.owner = this; components.Add(c); return c; }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Host.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string type) => AddComponent(Host.TypeNamed(type));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		public Component[] GetComponentsInChildren(Type type) =>
			transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();

		public void SendMessage(string method, object value)
		{
			// Calls every behaviour even when the object is inactive or no method of that name
			// exists, without error; Unity skips inactive objects and, by default, logs an error
			// when nothing receives the message.
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour b) Host.Call(b, method, value);
		}

		public bool CompareTag(string t) => tag == t;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public ConstantForce constantForce => GetComponent<ConstantForce>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(string type) => owner.GetComponent(type);
		public Component[] GetComponents(Type type) => owner.GetComponents(type);
		public Component[] GetComponentsInChildren(Type type) => owner.GetComponentsInChildren(type);
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public void SendMessage(string method, object value) => owner.SendMessage(method, value);
		public bool CompareTag(string t) => owner.tag == t;
		public Rigidbody rigidbody => owner.rigidbody;
		public Renderer renderer => owner.renderer;
		public AudioSource audio => owner.audio;
		public Collider collider => owner.collider;
		public ConstantForce constantForce => owner.constantForce;
		public ParticleSystem particleSystem => owner.particleSystem;
	}

	public class Behaviour : Component
	{
		internal bool on = true, awoken, started;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (awoken && owner.activeInHierarchy && this is MonoBehaviour b) Host.Call(b, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Routine> routines = new List<Routine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new Routine { owner = this, stack = { routine }, handle = new Coroutine() };
			routines.Add(r);
			r.Step();
			return r.handle;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)Host.Find(GetType(), method).Invoke(this, null));

		public void Invoke(string method, float time) => InvokeRepeating(method, time, -1);
		public void InvokeRepeating(string method, float time, float repeatRate) =>
			routines.Add(new Routine { owner = this, invoke = method, due = Time.time + time, repeat = repeatRate, handle = new Coroutine() });

		// One running coroutine (a stack of nested enumerators) or one pending Invoke.
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal readonly List<IEnumerator> stack = new List<IEnumerator>();
			internal Coroutine handle;
			internal string invoke;
			internal float due, repeat;
			internal WWW www;
			internal Coroutine waitOn;

			internal bool Ready => Time.time >= due && (www == null || www.isDone) && (waitOn == null || waitOn.done);

			// Runs until the next yield; false once finished.
			internal bool Step()
			{
				if (invoke != null)
				{
					// A method name that no class in the chain declares is skipped silently, while
					// Unity logs an error.
					object result = Host.Find(owner.GetType(), invoke)?.Invoke(owner, null);
					if (result is IEnumerator e) owner.StartCoroutine(e);
					if (repeat < 0) return false;
					due += Math.Max(repeat, 1e-4f);
					return true;
				}
				www = null; waitOn = null;
				while (stack.Count > 0)
				{
					IEnumerator top = stack[stack.Count - 1];
					if (!top.MoveNext()) { stack.RemoveAt(stack.Count - 1); continue; }
					object y = top.Current;
					if (y is IEnumerator nested) { stack.Add(nested); continue; }
					if (y is WaitForSeconds w) due = Time.time + w.seconds;
					else if (y is WWW d) www = d;
					else if (y is Coroutine c) waitOn = c;
					return true;
				}
				handle.done = true;
				return false;
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos, scale = Vector3.one;
		Quaternion localRot = Quaternion.identity;
		Transform up_;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => up_ == null ? localPos : up_.TransformPoint(localPos);
			set => localPos = up_ == null ? value : up_.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => up_ == null ? localRot : up_.rotation * localRot;
			set => localRot = up_ == null ? value : Quaternion.Inverse(up_.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => up_ == null ? scale : Vector3.Scale(up_.lossyScale, scale);
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Transform parent
		{
			get => up_;
			set
			{
				// Keeps world position and rotation but leaves localScale as it was, whereas
				// Unity's parent setter also adjusts localScale to keep the world scale.
				Vector3 p = position; Quaternion r = rotation;
				up_?.children.Remove(this);
				up_ = value;
				value?.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root => up_ == null ? this : up_.root;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.SelectMany(c => c.Tree()));

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale(scale, p);
			return up_ == null ? v : up_.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRot) * ((up_ == null ? p : up_.InverseTransformPoint(p)) - localPos);
			return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);

		public void Translate(Vector3 v, Space space = Space.Self) => position += space == Space.Self ? rotation * v : v;
		public void Translate(float x, float y, float z, Space space = Space.Self) => Translate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 euler, Space space = Space.Self)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRot = localRot * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space space = Space.Self) => Rotate(new Vector3(x, y, z), space);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
		public void LookAt(Vector3 target, Vector3 worldUp) { if (target != position) rotation = Quaternion.LookRotation(target - position, worldUp); }
		public void LookAt(Transform target) => LookAt(target.position);
	}

	public enum Space { World, Self }
}
