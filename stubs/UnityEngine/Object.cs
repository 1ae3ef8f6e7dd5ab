// Stand-in for the Unity engine: not Unity, only the members that the game's scripts call, as plain state.
// Objects, components and transforms; the host's loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool destroyed;

		//a destroyed object counts as null, as in Unity
		public static implicit operator bool (Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			return !a || !b ? !a && !b : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Host.Clone(original, position, rotation);
		}

		public static void Destroy (Object obj) {
			// Only a GameObject can be destroyed in this stub: passing a component fails the cast
			// and throws, whereas Unity's Destroy also removes a single component from its object.
			Host.destroyQueue.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).root.kept = true;
		}

		public static Object FindObjectOfType (Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType (Type type) {
			Component[] found = Host.Live<Component>().Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object {

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, kept;

		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		internal GameObject root {
			get { return transform.parent ? transform.parent.gameObject.root : this; }
		}

		//runs and can be found: in the scene, not destroyed, active with all its parents
		internal bool live {
			get { return !destroyed && activeSelf && (transform.parent ? transform.parent.gameObject.live : !prefab); }
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && live && Host.hold == 0)
				Host.Wake((MonoBehaviour)(object)c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive (bool value) {
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value && Host.hold == 0)
				Host.WakeTree(transform);
		}

		/// <summary>
		/// Matches the plain name only, unlike Unity, which also accepts a slash-separated path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			return all.FirstOrDefault(g => g.live && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		/// <summary>
		/// An unknown tag gives an empty array in this stub, unlike Unity, which throws when the
		/// tag is not defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return all.Where(g => g.live && g.tag == tag).ToArray();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {

		internal bool awoken, started;

		/// <summary>
		/// Returns nothing in this stub, unlike Unity, which returns a Coroutine handle that can
		/// later be stopped.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Host.StartRoutine(this, routine);
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine(methodName, null);
		}

		//calls the method of that name, public or not; runs it as a coroutine when it returns IEnumerator
		public void StartCoroutine (string methodName, object value) {
			IEnumerator routine = Host.Call(this, methodName, value) as IEnumerator;
			if (routine != null)
				StartCoroutine(routine);
		}
	}

	public class Transform : Component {

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		//setting the parent keeps the world position, rotation and scale
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value)
					value.children.Add(this);
				position = p;
				rotation = r;
				localScale = value ? Vector3.Divide(s, value.lossyScale) : s;
			}
		}

		internal Vector3 lossyScale {
			get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
		}

		public Vector3 position {
			get { return parentTransform ? parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition) : localPosition; }
			set { localPosition = parentTransform ? Vector3.Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		//both in the object's own space
		public void Rotate (Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
