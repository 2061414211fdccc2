// Stand-in for the game engine, which cannot run here: cameras, renderers, meshes, sound, colliders
// and particles, as plain as the game's scripts allow. Nothing is drawn or heard; what would be is
// kept for the host to print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private const float FieldOfView = 60f;

		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main =>
			(Camera)EngineHost.ActiveComponents(typeof(Camera)).Find(c => ((Camera)c).enabled && c.gameObject.tag == "MainCamera");

		public Ray ViewportPointToRay(Vector3 p)
		{
			float h = MathF.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = rect.width * Screen.width / (rect.height * Screen.height);
			Transform t = transform;
			Quaternion r = t.rotation;
			Vector3 direction = r * new Vector3((2 * p.x - 1) * h * aspect, (2 * p.y - 1) * h, 1);
			return new Ray(t.position, direction);
		}

		public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(new Vector3(
			(p.x - rect.x * Screen.width) / (rect.width * Screen.width),
			(p.y - rect.y * Screen.height) / (rect.height * Screen.height), 0));
	}

	public class Material
	{
		private readonly Dictionary<string, Color> itsColors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color) { itsColors[propertyName] = color; }

		public Color GetColor(string propertyName) => itsColors.TryGetValue(propertyName, out Color c) ? c : new Color(0, 0, 0);
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		[NonSerialized] private Material itsMaterial;

		/// <summary>Each renderer its own material.</summary>
		public Material material => itsMaterial ??= new Material();

		/// <summary>A unit box around the object, scaled with it.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z)));
			}
		}
	}

	public class Mesh
	{
		public Vector2[] uv = new Vector2[4];
	}

	public class MeshFilter : Component
	{
		[NonSerialized] private Mesh itsMesh;

		/// <summary>Each object its own four-corner mesh.</summary>
		public Mesh mesh => itsMesh ??= new Mesh();
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		[NonSerialized] private float itsEndTime = -1;

		public void Play()
		{
			itsEndTime = loop ? float.MaxValue : Time.time + (clip ? clip.length : 0);
			EngineHost.itsSounds.Add($"{gameObject.name} {clip?.name} {volume:F2}");
		}

		public void PlayOneShot(AudioClip theClip, float volumeScale) =>
			EngineHost.itsSounds.Add($"{gameObject.name} {theClip?.name} {volume * volumeScale:F2}");

		public bool isPlaying => Time.time < itsEndTime;
	}

	/// <summary>
	/// Every capsule in this game is as tall as it is wide, so it is taken as a sphere.
	/// </summary>
	public class CapsuleCollider : Component
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 1;
		public bool isTrigger;

		internal Vector3 worldCenter => transform.TransformPoint(center);

		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
			}
		}

		/// <summary>Distance along the ray to the sphere's surface, or -1; a ray starting inside misses.</summary>
		internal float Hit(Ray ray)
		{
			Vector3 offset = ray.origin - worldCenter;
			float r = worldRadius, b = Vector3.Dot(offset, ray.direction), c = Vector3.Dot(offset, offset) - r * r;
			if (c <= 0) return -1;
			float d = b * b - c;
			if (d < 0) return -1;
			float t = -b - MathF.Sqrt(d);
			return t >= 0 ? t : -1;
		}
	}

	public static class Physics
	{
		/// <summary>Finds the nearest collider on the ray within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			CapsuleCollider hit = Nearest(ray, maxDistance, out float distance);
			hitInfo = new RaycastHit { distance = distance };
			return hit;
		}

		internal static CapsuleCollider Nearest(Ray ray, float maxDistance, out float distance)
		{
			CapsuleCollider nearest = null;
			distance = maxDistance;
			foreach (CapsuleCollider c in EngineHost.ActiveComponents(typeof(CapsuleCollider))) {
				float t = c.Hit(ray);
				if (t >= 0 && t <= distance) { nearest = c; distance = t; }
			}
			return nearest;
		}
	}

	/// <summary>While emit is on, its forward ray hits the nearest collider each frame.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class GUIStyle
	{
	}

	public class Texture2D : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text) { this.text = text; }
	}
}
