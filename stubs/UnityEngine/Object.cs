// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Messages are found by name and run by Engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		[System.NonSerialized] internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		/// <summary>
		/// Removes a GameObject with its children, or a component, at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// The root of the hierarchy is kept whatever object is passed, while Unity applies
			// DontDestroyOnLoad only to root objects and warns for others.
			go.transform.root.gameObject.scene = Engine.Kept;
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag, unlike Unity, which throws when the tag is not defined
		/// in its tag list.
		/// </summary>
		[System.NonSerialized] public string tag = "Untagged";
		[System.NonSerialized] internal bool active = true;
		[System.NonSerialized] internal string scene;
		[System.NonSerialized] internal List<Component> components = new List<Component>();
		[System.NonSerialized] internal long order;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			order = Engine.nextOrder++;
			scene = Engine.NewObjectScene;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
			if (!Engine.building && scene != null) Engine.Activate(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			if (!value) Engine.Deactivate(this);
			active = value;
			if (value) Engine.Activate(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		/// <summary>
		/// Inactive children and components already destroyed are collected too, while Unity's
		/// default leaves out inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			Engine.Collect(transform, list);
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (!Engine.building && scene != null && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(this, methodName, value, true, options);
		}

		/// <summary>
		/// The first active object with the tag in the loaded scenes; prefabs are never found.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.scene != null && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		[System.NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public bool CompareTag(string t) { return owner.tag == t; }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null && !Engine.building && owner.scene != null && owner.activeInHierarchy)
				{
					if (value) Engine.Wake(this);
					else if (this is MonoBehaviour b) Engine.Call(b, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[System.NonSerialized] internal bool awoken, enabledOnce, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		/// <summary>
		/// Stops the coroutine that runs this very enumerator; a new one made by calling the
		/// method again is not running and stops nothing.
		/// </summary>
		public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.routine == routine); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		[SerializeField] Vector3 localPos;
		[SerializeField] Quaternion localRot = Quaternion.identity;
		[SerializeField] Vector3 scale = Vector3.one;
		[System.NonSerialized] Transform parentT;
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale { get { return parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale); } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPos); }
			set
			{
				if (parentT == null) { localPos = value; return; }
				Vector3 s = parentT.lossyScale;
				Vector3 p = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
				localPos = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (!value) value = null;
				if (parentT == value) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		/// <summary>
		/// Only direct children are searched, by exact name, with no path lookup as Unity's Find
		/// does.
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform c in children)
				if (c.gameObject.name == name) return c;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute { }

	public class ExecuteInEditMode : System.Attribute { }

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute
	{
		/// <summary>
		/// The type is dropped, so AddComponent adds no required component, unlike Unity.
		/// </summary>
		public RequireComponent(System.Type type) { }
	}

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
