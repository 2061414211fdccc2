// Stand-in for the game engine, which cannot run here: objects, components, behaviours and
// transforms as the game's scripts use them, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool itsDestroyed;

		/// <summary>A destroyed object converts to false and compares equal to null.</summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.itsDestroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>Destroys a game object at the end of the frame, children with it.</summary>
		public static void Destroy(Object theObject)
		{
			// Only a live GameObject is queued, so a component passed here stays in place, unlike
			// Unity, where Destroy also removes a single component.
			if (theObject is GameObject o && o) EngineHost.itsDestroyQueue.Add(o);
		}

		/// <summary>Copies the whole hierarchy, active, and wakes its behaviours before returning.</summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)EngineHost.Clone((GameObject)(Object)original, null);

		/// <summary>
		/// Both overloads cast the original to GameObject, so passing a component throws here,
		/// unlike Unity, which clones that component's object and returns the matching component of
		/// the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)(Object)EngineHost.Clone((GameObject)(Object)original, (position, rotation));

		/// <summary>The components of that type on active objects, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = EngineHost.ActiveComponents(type);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";

		internal bool itsActive = true;
		internal readonly List<Component> itsComponents = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			EngineHost.itsObjects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public bool activeSelf => itsActive;
		public bool activeInHierarchy => itsActive && !itsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// This only sets the flag and calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { itsActive = value; }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.itsGameObject = this;
			itsComponents.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => itsComponents.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => EngineHost.itsObjects.Find(o => o.name == name && o.activeInHierarchy);

		/// <summary>Calls the method of that name on each component, with the value when it takes one parameter.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// The options argument is ignored here, whereas Unity logs an error under
			// RequireReceiver when no component has the method.
			foreach (Component c in itsComponents.ToArray()) EngineHost.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject itsGameObject;

		public GameObject gameObject => itsGameObject;
		public Transform transform => itsGameObject.transform;

		public Component GetComponent(Type type) => itsGameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => itsGameObject.GetComponent<T>();

		public void SendMessage(string methodName, object value, SendMessageOptions options) =>
			itsGameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, and setting it calls no OnEnable or OnDisable, unlike Unity's
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool itsAwoken;
		[NonSerialized] internal bool itsStarted;

		public bool useGUILayout { get; set; } = true;

		/// <summary>Runs the routine at once up to its first yield, then once a frame as its yields allow.</summary>
		public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

		public static void print(object message) => Console.WriteLine(message);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float itsSeconds;

		public WaitForSeconds(float seconds) { itsSeconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		private Transform itsParent;
		private readonly List<Transform> itsChildren = new List<Transform>();

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => itsParent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform theParent)
		{
			itsParent?.itsChildren.Remove(this);
			itsParent = theParent;
			itsParent?.itsChildren.Add(this);
		}

		internal IReadOnlyList<Transform> children => itsChildren;

		public Transform root => itsParent == null ? this : itsParent.root;
		public int childCount => itsChildren.Count;

		/// <summary>
		/// This matches only a direct child by its exact name, unlike Unity, whose Find also
		/// follows a path separated by slashes down the hierarchy.
		/// </summary>
		public Transform Find(string name) => itsChildren.Find(t => t.gameObject.name == name);

		public void DetachChildren()
		{
			foreach (Transform child in itsChildren.ToArray()) child.parent = null;
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return itsParent == null ? local : itsParent.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = (itsParent == null ? p : itsParent.InverseTransformPoint(p)) - localPosition;
			local = localRotation.inverse * local;
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		internal Vector3 lossyScale => itsParent == null ? localScale : Vector3.Scale(itsParent.lossyScale, localScale);

		public Vector3 position
		{
			get => itsParent == null ? localPosition : itsParent.TransformPoint(localPosition);
			set => localPosition = itsParent == null ? value : itsParent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => itsParent == null ? localRotation : itsParent.rotation * localRotation;
			set => localRotation = itsParent == null ? value : itsParent.rotation.inverse * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);

		public void Translate(Vector3 translation, Space relativeTo) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;

		/// <summary>Turns by Euler angles about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) =>
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}
}
