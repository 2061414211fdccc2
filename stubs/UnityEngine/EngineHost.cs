// Stand-in for the game engine, which cannot run here: the engine's loop and the host's side of it.
// The host builds a scene with new GameObject, then runs frames and feeds the input a player would;
// each frame: time, trigger and particle hits, mouse events, Start, Update, coroutines, OnGUI,
// destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		private sealed class Routine
		{
			public MonoBehaviour itsOwner;
			public IEnumerator itsBody;
			public float itsResumeTime;
			public int itsResumeFrame;
		}

		internal static readonly List<GameObject> itsObjects = new List<GameObject>();
		internal static readonly List<GameObject> itsDestroyQueue = new List<GameObject>();
		private static readonly List<Routine> itsRoutines = new List<Routine>();
		private static readonly Dictionary<(Type, string), MethodInfo> itsMethods = new Dictionary<(Type, string), MethodInfo>();
		private static HashSet<(CapsuleCollider, CapsuleCollider)> itsOverlaps = new HashSet<(CapsuleCollider, CapsuleCollider)>();

		internal static readonly List<(Rect, string)> itsLabels = new List<(Rect, string)>();
		internal static readonly List<Rect> itsButtons = new List<Rect>();
		internal static readonly List<string> itsSounds = new List<string>();
		internal static Vector2? itsGuiClick;
		internal static bool hasQuit;

		private static GameObject itsPressed, itsHeld;
		private static bool itsReleasing;

		/// <summary>What the last frame's GUI drew: screen rects in pixels from the top left, and texts.</summary>
		public static IReadOnlyList<(Rect place, string text)> Labels => itsLabels;
		public static IReadOnlyList<Rect> Buttons => itsButtons;

		/// <summary>Every sound started since the host last cleared the list: object, clip, volume.</summary>
		public static List<string> Sounds => itsSounds;

		public static bool HasQuit => hasQuit;

		/// <summary>Destroys everything and starts again at time 0, with the saved preferences read anew.</summary>
		public static void NewScene()
		{
			foreach (GameObject o in itsObjects.ToArray()) DestroyNow(o);
			itsObjects.Clear();
			itsDestroyQueue.Clear();
			itsRoutines.Clear();
			itsOverlaps.Clear();
			itsLabels.Clear();
			itsButtons.Clear();
			itsSounds.Clear();
			Input.itsKeys.Clear();
			Input.itsButtons.Clear();
			Input.itsAxes.Clear();
			Input.mousePosition = Vector3.zero;
			itsPressed = itsHeld = null;
			itsReleasing = false;
			itsGuiClick = null;
			hasQuit = false;
			Time.time = 0;
			Time.frameCount = 0;
			Screen.width = 800;
			Screen.height = 600;
			AudioListener.volume = 1;
			PlayerPrefs.Reload();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetKey(string name, bool held) { if (held) Input.itsKeys.Add(name); else Input.itsKeys.Remove(name); }
		public static void SetButton(string name, bool held) { if (held) Input.itsButtons.Add(name); else Input.itsButtons.Remove(name); }
		public static void SetAxis(string name, float value) { Input.itsAxes[name] = value; }
		public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }

		/// <summary>Presses the mouse button over the object at the next frame.</summary>
		public static void Press(GameObject target) { itsPressed = target; }

		/// <summary>Lets go of the mouse button, over the object it was pressed on, at the next frame.</summary>
		public static void Release() { itsReleasing = true; }

		/// <summary>Clicks the GUI at a screen point, from the top left, in the next frame.</summary>
		public static void ClickGui(float x, float y) { itsGuiClick = new Vector2(x, y); }

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds * 60);
			for (int i = 0; i < frames && !hasQuit; i++) Frame();
		}

		public static void Frame()
		{
			foreach (MonoBehaviour b in Behaviours()) Awake(b);
			Time.frameCount++;
			Time.time = Time.frameCount / 60f;
			Input.NextFrame();

			Hits();

			if (itsReleasing && itsHeld) {
				Send(itsHeld, "OnMouseUpAsButton", null);
				Send(itsHeld, "OnMouseUp", null);
				itsHeld = null;
			} else if (itsPressed) {
				itsHeld = itsPressed;
				Send(itsHeld, "OnMouseDown", null);
			} else if (itsHeld) {
				Send(itsHeld, "OnMouseDrag", null);
			}
			itsPressed = null;
			itsReleasing = false;

			foreach (MonoBehaviour b in Behaviours())
				if (!b.itsStarted && b.itsAwoken) {
					b.itsStarted = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in Behaviours()) if (b.itsStarted) Call(b, "Update", null);

			foreach (Routine r in itsRoutines.ToArray())
				if (itsRoutines.Contains(r) && Time.frameCount >= r.itsResumeFrame && Time.time >= r.itsResumeTime) Step(r);

			itsLabels.Clear();
			itsButtons.Clear();
			foreach (MonoBehaviour b in Behaviours()) {
				GUI.NewFrame();
				if (b.itsStarted) Call(b, "OnGUI", null);
			}
			itsGuiClick = null;

			foreach (GameObject o in itsDestroyQueue.ToArray()) DestroyNow(o);
			itsDestroyQueue.Clear();
		}

		/// <summary>Enabled behaviours on active objects.</summary>
		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (Component c in ActiveComponents(typeof(MonoBehaviour)))
				if (((MonoBehaviour)c).enabled) found.Add((MonoBehaviour)c);
			return found;
		}

		internal static List<Component> ActiveComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject o in itsObjects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component c in o.itsComponents) if (type.IsInstanceOfType(c)) found.Add(c);
			return found;
		}

		private static void Awake(MonoBehaviour b)
		{
			if (b.itsAwoken) return;
			b.itsAwoken = true;
			Call(b, "Awake", null);
		}

		/// <summary>A collider that starts to overlap a trigger tells both objects; an emitting particle ray tells its own.</summary>
		private static void Hits()
		{
			List<Component> colliders = ActiveComponents(typeof(CapsuleCollider));
			HashSet<(CapsuleCollider, CapsuleCollider)> overlaps = new HashSet<(CapsuleCollider, CapsuleCollider)>();
			foreach (CapsuleCollider trigger in colliders) {
				if (!trigger.isTrigger) continue;
				foreach (CapsuleCollider other in colliders) {
					if (other == trigger || (other.isTrigger && overlaps.Contains((other, trigger)))) continue;
					if ((trigger.worldCenter - other.worldCenter).magnitude >= trigger.worldRadius + other.worldRadius) continue;
					overlaps.Add((trigger, other));
					if (itsOverlaps.Contains((trigger, other))) continue;
					Send(trigger.gameObject, "OnTriggerEnter", other);
					Send(other.gameObject, "OnTriggerEnter", trigger);
				}
			}
			itsOverlaps = overlaps;

			foreach (ParticleEmitter emitter in ActiveComponents(typeof(ParticleEmitter))) {
				if (!emitter.emit) continue;
				CapsuleCollider hit = Physics.Nearest(new Ray(emitter.transform.position, emitter.transform.forward), float.PositiveInfinity, out _);
				if (hit) Send(emitter.gameObject, "OnParticleCollision", hit.gameObject);
			}
		}

		private static void Send(GameObject target, string methodName, object value)
		{
			if (target.activeInHierarchy) target.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Calls the method of that name, public or not, with the value when it takes one parameter; a
		/// routine that it returns is started.
		/// </summary>
		internal static void Call(Component target, string methodName, object value)
		{
			Type type = target.GetType();
			if (!itsMethods.TryGetValue((type, methodName), out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == methodName && m.GetParameters().Length <= 1);
				itsMethods[(type, methodName)] = method;
			}
			if (method == null) return;
			object result;
			try {
				result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { itsOwner = owner, itsBody = body };
			itsRoutines.Add(r);
			Step(r);
		}

		/// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits game time.</summary>
		private static void Step(Routine r)
		{
			if (!r.itsOwner || !r.itsBody.MoveNext()) {
				itsRoutines.Remove(r);
				return;
			}
			r.itsResumeFrame = Time.frameCount + 1;
			r.itsResumeTime = r.itsBody.Current is WaitForSeconds w ? Time.time + w.itsSeconds - 1e-4f : 0;
		}

		private static void DestroyNow(GameObject o)
		{
			if (o.itsDestroyed) return;
			foreach (Transform child in new List<Transform>(o.transform.children)) DestroyNow(child.gameObject);
			o.itsDestroyed = true;
			foreach (Component c in o.itsComponents) c.itsDestroyed = true;
			o.transform.SetParentLocal(null);
			itsObjects.Remove(o);
			itsRoutines.RemoveAll(r => r.itsOwner.itsGameObject == o);
		}

		/// <summary>
		/// Copies a hierarchy with its components and their fields; references inside it point at the
		/// copies. The copy is active and its behaviours are awake when it returns.
		/// </summary>
		internal static GameObject Clone(GameObject original, (Vector3, Quaternion)? pose)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component source && !(source is Transform))
					for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) f.SetValue(pair.Value, MapValue(f.GetValue(source), map));
			copy.name = original.name + "(Clone)";
			copy.itsActive = true;
			if (pose is (Vector3 position, Quaternion rotation)) {
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			}
			foreach (Object o in map.Values)
				if (o is MonoBehaviour b && b.gameObject.activeInHierarchy) Awake(b);
			return copy;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, itsActive = source.itsActive };
			Transform from = source.transform, to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.SetParentLocal(parent);
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.itsComponents)
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in from.children) CloneTree(child.gameObject, to, map);
			return copy;
		}

		private static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Object[] array) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array[i], map), i);
				return copy;
			}
			return value;
		}
	}
}
