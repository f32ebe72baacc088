// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, MonoBehaviour and
// Transform. No engine is rebuilt: each member does the plain thing the game's scripts call it for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Engine bookkeeping that Instantiate leaves out of a copy.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	class NoCopyAttribute : Attribute { }

	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		/// <summary>
		/// The delay is dropped here; in Unity, a coroutine that yields this object waits that many
		/// seconds.
		/// </summary>
		public WaitForSeconds(float seconds) { }
	}

	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// As in the engine, a destroyed object equals null and is false as a bool.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Copies the whole object with its children and every component's fields; references
		/// that lead inside the original point at the matching part of the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			// Only a GameObject can be passed, since the cast throws for anything else; Unity also
			// accepts a lone component and copies it with its object.
			GameObject copy = Copy((GameObject)original, map);
			// Every field is copied, private ones too, except NoCopy fields, whereas Unity copies
			// only what it serializes.
			foreach (var pair in map)
				if (pair.Key is Component)
					for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NoCopyAttribute)))
								f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Skip(1))
				map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object copy))
				return copy;
			if (value is Array array)
			{
				var clone = (Array)array.Clone();
				for (int i = 0; i < clone.Length; i++)
					clone.SetValue(Remap(clone.GetValue(i), map), i);
				return clone;
			}
			return value;
		}

		public static void Destroy(Object obj, float t = 0) { Host.Destroy(obj, t); }

		public static Object FindObjectOfType(Type type)
		{
			return Host.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Host.scene.Add(this);
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Among active objects, as in the engine.</summary>
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag no object carries gives an empty array here; Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		[field: NoCopy] public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Host calls Start, Update, OnGUI and OnCollisionEnter on it by name, as the engine does.</summary>
	public class MonoBehaviour : Behaviour
	{
		[NoCopy] internal bool started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls the method by name on game time; goes on while disabled and ends with the object.</summary>
		public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
	}

	/// <summary>Position and rotation are kept local to the parent; scale does not reach the children.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		[NoCopy] Transform parentTransform;
		[NoCopy] readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.Find(c => c.name == part)) == null)
					return null;
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void DetachChildren()
		{
			foreach (Transform child in this)
				child.parent = null;
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { forward = worldPosition - position; }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }
		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
	}
}
