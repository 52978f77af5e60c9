// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (obj != null) Engine.pendingDestroy.Add(obj);
		}

		/// <summary>Clones a game object with its children and components; the clone wakes at once.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here, and any other Object fails this cast; Unity
			// also clones components and assets.
			GameObject copy = ((GameObject)original).Clone();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake();
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			Engine.Wake();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			component.OnAdded();
			Engine.Wake();
			return component;
		}

		void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T found) return found;
			}
			return null;
		}

		/// <summary>Looks at this object first, then down through its children.</summary>
		public T GetComponentInChildren<T>() where T : Component {
			// Inactive objects are searched too, unlike Unity, which returns a component only from
			// an active game object.
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public static GameObject FindGameObjectWithTag(string tag) {
			// Any tag string is accepted, and one that no active object carries gives null, while
			// Unity throws for a tag that is not defined.
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		internal GameObject Clone() {
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components) {
				if (!(component is Transform)) copy.Attach(component.Copy());
			}
			foreach (Transform child in transform) {
				Transform childCopy = child.gameObject.Clone().transform;
				childCopy.parent = copy.transform;
				childCopy.localPosition = child.localPosition;
				childCopy.localRotation = child.localRotation;
				childCopy.localScale = child.localScale;
			}
			return copy;
		}

		internal void DestroyNow() {
			if (destroyed) return;
			foreach (Transform child in transform) child.gameObject.DestroyNow();
			transform.parent = null;
			foreach (Component component in components) component.destroyed = true;
			destroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>Called once the component sits on its game object, like Unity's Reset.</summary>
		internal virtual void OnAdded() { }

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so a field pointing into the cloned hierarchy
		/// still points at the original object; Unity's Instantiate remaps such references to the
		/// copies.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		internal override Component Copy() {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awake = copy.started = false;
			return copy;
		}

		/// <summary>Runs the routine to its first yield now; the engine resumes it each frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			if (coroutine.Step()) Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component, IEnumerable {
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
				rotation = worldRotation;
				position = worldPosition;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 inParent = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 unrotated = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
		}

		/// <summary>The world box around a local box, rotation included.</summary>
		internal Bounds TransformBox(Vector3 center, Vector3 size) {
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue);
			for (int corner = 0; corner < 4; corner++) {
				Vector3 point = TransformPoint(new Vector3(center.x + size.x * ((corner & 1) - 0.5f), center.y + size.y * ((corner >> 1) - 0.5f), center.z));
				min = new Vector3(Math.Min(min.x, point.x), Math.Min(min.y, point.y), point.z);
				max = new Vector3(Math.Max(max.x, point.x), Math.Max(max.y, point.y), point.z);
			}
			return new Bounds((min + max) * 0.5f, new Vector3(max.x - min.x, max.y - min.y, 0));
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only a direct child with exactly this name is found, so a path with '/' finds nothing
		/// here; Unity's lookup follows such a path down the hierarchy.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(child => child.name == name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored, so adding a component that carries this attribute adds nothing more
		/// here, whereas Unity also adds the required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}
}
